/*
 * Plays the vital-signs sound once at start, and deactivates the animation object when
 * OnAnimationEnd is called.
 */
using UnityEngine;

public class VitalSignsAnimation : MonoBehaviour
{
    [SerializeField] private GameObject ThisAnimation;
    [SerializeField] private AudioSource VSAudioSource;
    [SerializeField] private AudioClip VSAudioClip;

    // Start is called before the first frame update
    void Start()
    {
        VSAudioSource.PlayOneShot(VSAudioClip);
    }

    public void OnAnimationEnd()
    {
        ThisAnimation.SetActive(false);
    }
}
