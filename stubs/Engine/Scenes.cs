// Stand-in for the Unity engine's scenes and asset bundles: a bundle file is a text file whose lines are
// the bundle's scene names, and it can't be loaded again until it is unloaded; a scene is built by the code
// registered under its name (player/Scenes/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly HashSet<string> loaded = new HashSet<string>();
        static AssetBundle() { Engine.Reset_ += loaded.Clear; }

        string[] scenes;
        string path;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            string fullPath = Path.GetFullPath(path);
            if (!loaded.Add(fullPath)) { Debug.LogError("The AssetBundle '" + path + "' is already loaded."); return null; }
            var lines = File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            return new AssetBundle { scenes = lines, name = Path.GetFileName(path), path = fullPath };
        }

        public void Unload(bool unloadAllLoadedObjects) => loaded.Remove(path);

        public string[] GetAllAssetNames() => scenes.ToArray();
        public string[] GetAllScenePaths() => scenes.ToArray();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public string path => name;
        public bool isLoaded => true;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Scenes.Request(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Scenes.Request(Scenes.NameOf(sceneBuildIndex));
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Scenes.Request(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Scenes.Current, buildIndex = Scenes.IndexOf(Scenes.Current) };
    }
}

namespace StandIn
{
    /// <summary>The scene registry: the player's scene files register a builder under each scene name, in build order.</summary>
    public static class Scenes
    {
        static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
        public static string Current;

        public static void Register(string name, Action build)
        {
            builders.RemoveAll(b => b.Key == name);
            builders.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static string NameOf(int index) => index >= 0 && index < builders.Count ? builders[index].Key : null;
        internal static int IndexOf(string name) => builders.FindIndex(b => b.Key == name);

        /// <summary>A prefab: an object that is no part of the scene until it is instantiated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        internal static void Request(string name)
        {
            Engine.EndOfFrame.Add(() => Load(name));
        }

        /// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes, the scene is built whole,
        /// its inspector fields are filled, then Awake and OnEnable run; Start follows before the first Update.</summary>
        public static void Load(string name)
        {
            string key = Path.GetFileNameWithoutExtension(name ?? "");
            int index = IndexOf(key);
            if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (var go in Runtime.Objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
                Runtime.DestroyNow(go);
            var before = new HashSet<GameObject>(Runtime.objects);
            var outer = Runtime.deferred;
            Runtime.deferred = new List<MonoBehaviour>();
            Current = key;
            try { builders[index].Value(); }
            catch (Exception e) { Engine.Report(e); }
            Runtime.FillAll(Runtime.objects.Where(g => !before.Contains(g)));
            var wake = Runtime.deferred;
            Runtime.deferred = outer;
            Runtime.WakeDeferred(wake);
        }
    }
}
