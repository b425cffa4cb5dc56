// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): the host registers
// each scene with a name, a build index and the code that builds its objects. Loads finish at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public class Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get; internal set; }
        internal Action build;
    }

    public static class SceneManager
    {
        static readonly List<Scene> scenes = new List<Scene>();
        internal static readonly Scene dontDestroy = new Scene { name = "DontDestroyOnLoad", isLoaded = true };
        internal static Scene active;

        /// <summary>
        /// Loaded scenes; the DontDestroyOnLoad one is not counted.
        /// </summary>
        public static int sceneCount => scenes.Count(s => s.isLoaded);

        public static void Register(string _name, int _buildIndex, Action _build)
        {
            scenes.Add(new Scene { name = _name, buildIndex = _buildIndex, build = _build });
        }

        public static Scene GetSceneAt(int _index) => scenes.Where(s => s.isLoaded).ElementAt(_index);

        public static Scene GetSceneByName(string _name) => scenes.FirstOrDefault(s => s.name == _name);

        /// <summary>
        /// Throws for a scene that is not loaded, as Unity does.
        /// </summary>
        public static bool SetActiveScene(Scene _scene)
        {
            if (_scene == null || !_scene.isLoaded) throw new ArgumentException("SceneManager.SetActiveScene failed; scene is not loaded");
            active = _scene;
            return true;
        }

        public static void LoadScene(int _buildIndex) => load(scenes.First(s => s.buildIndex == _buildIndex), LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string _name, LoadSceneMode _mode = LoadSceneMode.Single)
        {
            load(GetSceneByName(_name), _mode);
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(string _name)
        {
            var s = GetSceneByName(_name);
            if (s == null || !s.isLoaded) return null;
            unload(s);
            return new AsyncOperation();
        }

        static void load(Scene _scene, LoadSceneMode _mode)
        {
            if (_mode == LoadSceneMode.Single)
            {
                foreach (var s in scenes.Where(s => s.isLoaded).ToList()) unload(s);
            }
            var previous = active;
            active = _scene;
            _scene.build();
            _scene.isLoaded = true;
            // An additive scene does not become active by itself.
            if (_mode == LoadSceneMode.Additive && previous != null) active = previous;
            foreach (var g in GameObject.all.Where(g => g.transform.parent == null && g.scene == _scene).ToList()) g.wake();
        }

        static void unload(Scene _scene)
        {
            foreach (var g in GameObject.all.Where(g => g.transform.parent == null && g.scene == _scene).ToList()) Object.destroyNow(g);
            _scene.isLoaded = false;
            if (active == _scene) active = scenes.FirstOrDefault(s => s.isLoaded);
        }
    }
}
