// Stand-in for Unity's UI and scene loading, and for TextMeshPro: only the members the game's scripts call.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int LoadedScene = -1; // The scene last asked for.

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadedScene = sceneBuildIndex;
            // Objects stay; Unity would destroy and rebuild the scene.
            MonoBehaviour.Running.Clear(); // Unloads the running behaviours.
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
