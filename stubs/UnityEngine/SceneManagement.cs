// Stand-in for the game engine's scene loading: LoadScene(index) destroys the current scene's objects and
// builds the scene of that index, before the next frame, with the builder that the example registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
