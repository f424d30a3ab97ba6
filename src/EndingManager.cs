using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingManager : MonoBehaviour
{
    [SerializeField] private GameObject EndingPanel;

    public void StartEnding() // Shows the ending.
    {
        EndingPanel.SetActive(true);
    }

    public void TryAgain() // Loads the surgery again.
    {
        // Build index 0; loading it replaces the current scene.
        SceneManager.LoadScene(0);
    }
}
