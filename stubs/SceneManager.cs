// Plain stand-in for the Unity engine's scene loading: a start registers a builder for each scene's
// name, and loading removes every object and builds that scene anew.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string active;
        private static string pending;

        public static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        /// <summary>
        /// Loads at the end of the frame, or at once when called between frames.
        /// </summary>
        public static void LoadScene(string name)
        {
            pending = name;
            if (!Engine.inFrame)
                LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            active = pending;
            pending = null;
            Engine.Load(builders[active]);
        }
    }
}
