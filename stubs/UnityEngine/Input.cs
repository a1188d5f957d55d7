// Stand-in for the Unity engine: touches fed by the host, the mouse position that follows them, and game time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    /// <summary>
    /// Unity's Touch also has fields such as tapCount and deltaTime; this stub keeps only these
    /// four.
    /// </summary>
    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        /// <summary>
        /// The stub never sets Canceled.
        /// </summary>
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private enum FedKind
        {
            Begin,
            Move,
            End
        }

        private sealed class Finger
        {
            internal int id;
            internal bool down;
            internal Vector2 position;
            internal Vector2 delta;
            internal TouchPhase phase;
            internal readonly Queue<KeyValuePair<FedKind, Vector2>> fed = new Queue<KeyValuePair<FedKind, Vector2>>();
        }

        private static readonly List<Finger> Fingers = new List<Finger>();
        private static Touch[] touches = new Touch[0];
        private static Vector3 mouse;

        public static int touchCount => touches.Length;

        /// <summary>
        /// No mouse device is read here, unlike Unity: this copies the first touch's position each
        /// frame and keeps it after all touches lift.
        /// </summary>
        public static Vector3 mousePosition => mouse;

        public static Touch GetTouch(int index) => touches[index];

        internal static void Feed(int fingerId, bool begin, bool end, Vector2 position)
        {
            Finger finger = Fingers.Find(f => f.id == fingerId);
            if (finger == null)
            {
                finger = new Finger { id = fingerId };
                Fingers.Add(finger);
            }
            FedKind kind = begin ? FedKind.Begin : end ? FedKind.End : FedKind.Move;
            finger.fed.Enqueue(new KeyValuePair<FedKind, Vector2>(kind, position));
        }

        internal static void UpdateTouches()
        {
            foreach (Finger finger in Fingers.ToArray())
            {
                if (finger.down && (finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled))
                {
                    finger.down = false;
                }
                if (!finger.down)
                {
                    while (finger.fed.Count > 0 && finger.fed.Peek().Key != FedKind.Begin)
                    {
                        finger.fed.Dequeue();
                    }
                    if (finger.fed.Count == 0)
                    {
                        continue;
                    }
                    finger.down = true;
                    finger.phase = TouchPhase.Began;
                    finger.position = finger.fed.Dequeue().Value;
                    finger.delta = Vector2.zero;
                    TakeMoves(finger);
                    Fingers.Remove(finger);
                    Fingers.Add(finger);
                    continue;
                }
                Vector2 before = finger.position;
                TakeMoves(finger);
                if (finger.fed.Count > 0 && finger.fed.Peek().Key == FedKind.End)
                {
                    finger.fed.Dequeue();
                    finger.phase = TouchPhase.Ended;
                }
                else
                {
                    finger.phase = finger.position.x != before.x || finger.position.y != before.y ? TouchPhase.Moved : TouchPhase.Stationary;
                }
                finger.delta = finger.position - before;
            }
            List<Touch> current = new List<Touch>();
            foreach (Finger finger in Fingers)
            {
                if (finger.down)
                {
                    current.Add(new Touch { fingerId = finger.id, position = finger.position, deltaPosition = finger.delta, phase = finger.phase });
                }
            }
            touches = current.ToArray();
            if (touches.Length > 0)
            {
                mouse = touches[0].position;
            }
        }

        private static void TakeMoves(Finger finger)
        {
            while (finger.fed.Count > 0 && finger.fed.Peek().Key != FedKind.End)
            {
                finger.position = finger.fed.Dequeue().Value;
            }
        }

        internal static void Reset()
        {
            Fingers.Clear();
            touches = new Touch[0];
            mouse = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// Read-only in this stub; Unity's Time.fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => EngineHost.FixedDeltaTime;

        public static float time => (float)Runtime.Clock;

        public static float timeScale { get; set; } = 1f;

        internal static void Advance()
        {
            unscaledDeltaTime = EngineHost.FixedDeltaTime;
            // Every frame gets the same step, the host's fixed delta times timeScale, whereas
            // Unity's deltaTime follows the real frame duration.
            deltaTime = unscaledDeltaTime * timeScale;
            Runtime.Clock += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
        }
    }
}
