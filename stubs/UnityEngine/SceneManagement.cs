// Stand-in for the Unity engine: scenes, scene loading and the asynchronous load operation.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's AsyncOperation, which also offers progress, allowSceneActivation and a
    /// completed event, this stub exposes only isDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation()
        {
        }

        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }

        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => Runtime.ActiveScene;

        public static void LoadScene(int sceneBuildIndex) => Runtime.RequestLoad(sceneBuildIndex, null);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            Runtime.RequestLoad(sceneBuildIndex, operation);
            return operation;
        }

        internal static void RaiseSceneLoaded(Scene scene)
        {
            if (sceneLoaded == null)
            {
                return;
            }
            foreach (Delegate handler in sceneLoaded.GetInvocationList())
            {
                try
                {
                    ((UnityAction<Scene, LoadSceneMode>)handler)(scene, LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Runtime.LogException(e);
                }
            }
        }

        internal static void Reset() => sceneLoaded = null;
    }
}
