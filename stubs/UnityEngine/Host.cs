// Stand-in for the Unity engine: the host side that registers scenes, makes prefabs, runs frames and feeds touches.
using System;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FixedDeltaTime = 0.02f;
        public static Action<string> Log = Console.WriteLine;
        private static string playerPrefsPath;

        public static bool QuitRequested { get; internal set; }

        public static int FrameCount => Runtime.FrameCount;

        public static string PlayerPrefsPath
        {
            get { return playerPrefsPath; }
            set
            {
                playerPrefsPath = value;
                if (value != null && File.Exists(value))
                {
                    PlayerPrefs.Load(value);
                }
            }
        }

        public static void RegisterScene(int buildIndex, string name, Action build) => Runtime.RegisterScene(buildIndex, name, build);

        public static GameObject MakePrefab(string name)
        {
            GameObject prefab = new GameObject(name, false, false);
            prefab.isPrefabRoot = true;
            Runtime.PrefabRoots.Add(prefab);
            return prefab;
        }

        public static void LoadScene(int buildIndex) => Runtime.RequestLoad(buildIndex, null);

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Runtime.RunFrame();
            }
        }

        public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / FixedDeltaTime - 1E-04));

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void TouchBegin(int fingerId, Vector2 position) => Input.Feed(fingerId, true, false, position);

        public static void TouchMove(int fingerId, Vector2 position) => Input.Feed(fingerId, false, false, position);

        public static void TouchEnd(int fingerId) => Input.Feed(fingerId, false, true, Vector2.zero);

        public static Vector2 ScreenPointOf(GameObject obj)
        {
            if (obj.transform is RectTransform rect)
            {
                rect.GetScreenRect(out Vector2 min, out Vector2 size);
                return min + size * 0.5f;
            }
            Camera camera = Camera.main;
            return camera == null ? Vector2.zero : (Vector2)camera.WorldToScreenPoint(obj.transform.position);
        }

        public static GameObject FindAny(string name) => Runtime.FindGameObject(name, true);

        public static void Reset()
        {
            Runtime.Reset();
            Input.Reset();
            Time.Reset();
            PlayerPrefs.Reset();
            playerPrefsPath = null;
            Random.InitState(0);
            Screen.width = 1280;
            Screen.height = 720;
            RenderSettings.ambientLight = RenderSettings.DefaultAmbientLight;
            Physics.gravity = Physics.DefaultGravity;
            EventSystem.ResetAll();
            SceneManager.Reset();
            Application.Reset();
            Handheld.VibrateCount = 0;
            QuitRequested = false;
            FixedDeltaTime = 0.02f;
            Log = Console.WriteLine;
        }
    }
}
