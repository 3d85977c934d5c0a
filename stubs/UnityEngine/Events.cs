// Stand-in for the Unity engine's events (UnityEngine.Events) and scenes (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// This stub keeps only listeners added at run time; Unity's UnityEvent also serializes
        /// persistent calls set in the Inspector.
        /// </summary>
        [NonSerialized] List<UnityAction> calls;

        public void AddListener(UnityAction call)
        {
            (calls ??= new List<UnityAction>()).Add(call);
        }

        public void RemoveAllListeners()
        {
            calls?.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls?.ToList() ?? new List<UnityAction>())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> calls;

        public void AddListener(UnityAction<T0> call)
        {
            (calls ??= new List<UnityAction<T0>>()).Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls?.ToList() ?? new List<UnityAction<T0>>())
                call(arg0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // destroys the scene's objects but those kept across loads, builds the new one, then tells the listeners
        public static void LoadScene(string name)
        {
            // An unregistered name throws here, whereas Unity logs an error instead; a registered
            // scene is also swapped in at once, whereas Unity finishes the load in the next frame.
            if (!scenes.TryGetValue(name, out Action build))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded");
            foreach (GameObject root in Object.all.OfType<GameObject>().Where(go => !go.transform.parent && !go.kept).ToList())
                Object.DestroyImmediate(root);
            build();
            foreach (UnityEngine.Events.UnityAction<Scene, LoadSceneMode> listener in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    listener(new Scene { name = name }, LoadSceneMode.Single);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }
    }
}
