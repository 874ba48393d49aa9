// A plain stand-in for the Unity engine's scene loading, which can't be had here: loading a scene
// only tells who listens, since no other scene is part of the project.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }

        internal Scene(string name)
        {
            this.name = name;
        }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            sceneLoaded?.Invoke(new Scene(sceneName), LoadSceneMode.Single);
        }
    }
}
