/*
 * Sets the closing trigger on the undo panel's animator.
 */
using UnityEngine;

public class AnimatorScript : MonoBehaviour
{
    [SerializeField] private GameObject UndoAnimator;

    public void UndoClose() // Closes undo panel.
    {
        UndoAnimator.GetComponent<Animator>().SetTrigger("IsClosingUndo");
    }
}
