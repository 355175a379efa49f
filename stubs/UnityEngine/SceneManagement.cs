// A stand-in for the Unity engine, not the engine: scenes, registered by name with the code that builds them.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int loading = -1;

        public static void AddScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add((name, build));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            loading = sceneBuildIndex;
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene { buildIndex = scenes.FindIndex(s => s.name == name) };
        }
    }
}
