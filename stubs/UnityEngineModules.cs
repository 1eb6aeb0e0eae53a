// Stand-in for Unity's UI and scene modules: a Text keeps its text; LoadScene destroys the scene and builds the one the host registered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new();

        /// <summary>
        /// This builds at once; Unity loads next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            foreach (var obj in GameObject.all.ToList())
                Object.Destroy(obj);
            scenes[sceneName]();
        }
    }
}
