// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes built by registered builders, loaded at the end of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string activeName = "";
        internal static string pending;

        /// <summary>Stand-in only: the builder creates the scene's objects; no life-cycle message is sent while it runs.</summary>
        public static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded.");
                return;
            }
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeName };
        }

        // The new scene is built, gets Awake then OnEnable; then the old scene's objects are destroyed.
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            string sceneName = pending;
            pending = null;
            var old = new List<GameObject>(Engine.Roots());
            Engine.sceneObjects.Clear();
            activeName = sceneName;
            Engine.building = true;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                Engine.building = false;
            }
            Engine.ActivateScene();
            foreach (GameObject g in old)
                Engine.DestroyNow(g);
        }
    }
}
