// Not part of Unity's API: the host's handle on this engine stand-in, for the example program and the tests.
using System;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The builder creates the scene's objects; the engine wakes them once all are built.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            Engine.scenes[buildIndex] = new System.Collections.Generic.KeyValuePair<string, Action>(name, build);
        }

        /// <summary>Turns an object tree into an asset: never woken or updated, kept across loads. A path makes Resources.Load find it.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.isAsset = true;
            if (path != null) Engine.prefabs[path] = prefab;
        }

        public static void LoadFirstScene() { Engine.Load(0); }

        public static void Frame() { Engine.Frame(); }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0 && !Engine.quit; i--) Engine.Frame();
        }

        /// <summary>Holds one touch at a screen pixel until Release.</summary>
        public static void Touch(Vector2 screenPosition) { Input.touch = new Touch { position = screenPosition }; }
        public static void Release() { Input.touch = null; }

        /// <summary>The key reads as pressed during the next frame only.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static int LoadedScene { get { return Engine.loadedScene; } }
        public static bool QuitRequested { get { return Engine.quit; } }

        /// <summary>Drops every object, scene, prefab and setting, as at a fresh start.</summary>
        public static void Reset() { Engine.Reset(); }
    }
}
