using UnityEngine;

public class OtherAnimationScript : MonoBehaviour
{
    public PanelsManager PanelsManager;
    public Manager Manager;

    [SerializeField] private GameObject OtherAnimator;
    [SerializeField] public GameObject FadePanel;
    [SerializeField] private GameObject DisplayPanel;

    void Start()
    {
        FadeIn();
    }

    public void FadeIn()
    {
        OtherAnimator.GetComponent<Animator>().SetTrigger("IsFadingIn"); // Switches to Other Animator.
    }

    /// <summary>
    /// The fade panel is hidden only after the display panel opens. FadeOut turns it back on.
    /// </summary>
    public void OnFadeInComplete()
    {
        DisplayPanelOpen();
        FadePanel.SetActive(false);
    }

    public void FadeOut() // On next button, fades out and opens vital signs.
    {
        PanelsManager.ClearDisplay(); // Clears display panel.
        // The panel is activated before the trigger so the fade-out animation has a visible
        // object.
        FadePanel.SetActive(true);
        OtherAnimator.GetComponent<Animator>().SetTrigger("IsFadingOut");
    }

    public void OnFadeOutComplete()
    {
        // The surgery ends only after the fade-out completes.
        Manager.EndSurgeryButton();
    }

    public void DisplayPanelOpen() // Opens display panel with info.
    {
        DisplayPanel.SetActive(true);
        OtherAnimator.GetComponent<Animator>().SetTrigger("IsOpeningDisplay");
    }
 
    public void DisplayPanelClose() // Closes display info.
    {
        OtherAnimator.GetComponent<Animator>().SetTrigger("IsClosingDisplay");
    }
}
