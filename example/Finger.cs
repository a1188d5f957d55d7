using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// A player's finger on the screen: each gesture is fed to the engine frame by frame and ends
    /// with a frame without touches, as a finger is lifted between two gestures.
    /// </summary>
    public static class Finger
    {
        public static void Tap(Vector2 point)
        {
            EngineHost.TouchBegin(0, point);
            EngineHost.Step();
            EngineHost.TouchEnd(0);
            EngineHost.Step(2);
        }

        public static void Drag(Vector2 from, Vector2 to, int steps = 10)
        {
            EngineHost.TouchBegin(0, from);
            EngineHost.Step();
            for (int i = 1; i <= steps; i++)
            {
                EngineHost.TouchMove(0, from + (to - from) * (i / (float)steps));
                EngineHost.Step();
            }
            EngineHost.TouchEnd(0);
            EngineHost.Step(2);
        }

        public static void Hold(Vector2 point, float seconds)
        {
            EngineHost.TouchBegin(0, point);
            EngineHost.Step();
            EngineHost.Run(seconds);
            EngineHost.TouchEnd(0);
            EngineHost.Step(2);
        }

        /// <summary>
        /// Two fingers on either side of the point, moving from one distance apart to the other.
        /// </summary>
        public static void Pinch(Vector2 center, float from, float to)
        {
            EngineHost.TouchBegin(0, center - new Vector2(from / 2, 0));
            EngineHost.TouchBegin(1, center + new Vector2(from / 2, 0));
            EngineHost.Step();
            EngineHost.TouchMove(0, center - new Vector2(to / 2, 0));
            EngineHost.TouchMove(1, center + new Vector2(to / 2, 0));
            EngineHost.Step();
            EngineHost.TouchEnd(0);
            EngineHost.TouchEnd(1);
            EngineHost.Step(2);
        }

        public static Vector2 Where(string name)
        {
            GameObject obj = EngineHost.FindAny(name);
            if (obj == null)
            {
                throw new ArgumentException("No object named '" + name + "'");
            }
            return EngineHost.ScreenPointOf(obj);
        }

        public static void Click(string name)
        {
            Tap(Where(name));
        }
    }
}
