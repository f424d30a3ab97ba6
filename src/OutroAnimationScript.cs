/*
 * Starts the outro fade-in and fade-out by setting Animator triggers, and hands control to
 * EndingManager when each fade reports that it is complete.
 */
using UnityEngine;

public class OutroAnimationScript : MonoBehaviour
{
    public EndingManager EndingManager;

    [SerializeField] private GameObject OutroAnimator;
    [SerializeField] private GameObject OutroFadePanel;

    void Start()
    {
                
    }

    public void OutroFadeIn()
    {
        OutroAnimator.GetComponent<Animator>().SetTrigger("OutroFadeIn");
    }

    public void OnOutroFadeInComplete()
    {
       
        // The fade panel is hidden before the ending starts, so it no longer covers the screen.
        OutroFadePanel.SetActive(false);
        EndingManager.StartEnding();
    }

    public void OutroFadeOut()
    {
        OutroAnimator.GetComponent<Animator>().SetTrigger("OutroFadeOut");
    }

    public void OnOutroFadeOutComplete()
    {
        EndingManager.TryAgain();
    }
}
