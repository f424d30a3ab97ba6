using UnityEngine;

public class TextSound : MonoBehaviour
{
    [SerializeField] public AudioClip TextClip;

    public int CurrentChar = 0;
    [SerializeField] public AudioSource AudioSource;

    [Range(1, 5)][SerializeField] public int AudioFreq;

    public void PlayTextSound()
    {   
        // AudioFreq must be at least 1, or the modulo throws. With 3, letters 3, 6, 9 and so on
        // play the sound.
        if (CurrentChar % AudioFreq == 0) // Mod of new letter, to check how often audio plays.
        {

            AudioSource.PlayOneShot(TextClip);
        }
    }
}
