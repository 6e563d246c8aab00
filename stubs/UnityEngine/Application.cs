// Stand-in for Unity's engine (UnityEngine), not the engine: the project's Assets/ folder is the
// one copied beside the running program.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets"); }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A prefab is a file Assets/Resources/path.prefab; it loads as a GameObject named after
        /// it and kept out of the scene.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string tFile = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".prefab");
            return File.Exists(tFile) ? new GameObject(Path.GetFileName(path), false) as T : null;
        }
    }
}
