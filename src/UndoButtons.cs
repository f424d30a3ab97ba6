/*
 * Backs one button in the undo panel. Clicking the button records its procedure in the manager, as
 * either a name or a number, and flags that an undo is being considered so hover previews stop
 * changing. UndoneProcedure reverts the matching button: it re-enables the procedure and organ
 * buttons, plays audio and types status and feedback text. It then tells the manager, closes the
 * panel and hides itself.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UndoButtons : MonoBehaviour
{
    public Manager Manager;
    public PanelsManager PanelsManager;
    public AnimatorScript AnimatorScript;
    public TextSound TextSound;

    [SerializeField] private GameObject ThisButton2Itself;
    [SerializeField] public Button ThisTrueButton;
    [SerializeField] public Button ThisTrueOrganButton;
    public string ThisUndoProcedure;
    public int ThisUndoProcedureInt;
    public bool Completed;
    /// <summary>
    /// Start sets this to true. When it is false, undoing this procedure subtracts one from the
    /// manager's correct-procedure count.
    /// </summary>
    public bool ShouldBeUndone;
    
    [SerializeField] public TextMeshProUGUI UndoFeedbackText;
    [SerializeField] public MeshFilter UndoMeshFilter;
    [SerializeField] public MeshRenderer UndoMeshRenderer;
    public Mesh UndoMesh;
    public Material UndoMaterial;
    public Vector3 UndoScale;
    public bool ConsideringThisProcedure;
    [SerializeField] public string UndoingProcedureText;
    
    [TextArea(1, 3)][SerializeField] public string UndoneProcedureFeedback;


    void Start()
    {
        ShouldBeUndone = true;
    }

    public void DisplayCompletedProcedure()
    {
        // While any undo is being considered, the preview stays on that procedure and hovering
        // does not replace it.
        if (Manager.ConsideringUndoProcedure == false) // No other procedure being displayed
        {
            UndoMeshFilter.mesh = UndoMesh;
            UndoMeshRenderer.material =  UndoMaterial;
            UndoMeshFilter.transform.localScale = UndoScale;
        }
    }

    public void DisplayCompletedProcedureNone()
    {
        // Clears the preview only when neither this button nor any other is selected. The scale is
        // set to this button's value rather than cleared.
        if (ConsideringThisProcedure == false && Manager.ConsideringUndoProcedure == false)
        {
            UndoMeshFilter.mesh = null;
            UndoMeshRenderer.material =  null;
            UndoMeshFilter.transform.localScale = UndoScale;
        }
    }

    public void TellManagerUndo()
    {
        ConsideringThisProcedure = true;
        Manager.ConsideringUndoProcedure = true; // Tells manager that another button is to be returned to un-clicked.
        
        // Both manager keys are reset first, so a button with neither a name nor a nonzero number
        // leaves both empty. A name takes precedence over a number.
        Manager.ChosenUndoProcedureInt = 0;
        Manager.ChosenUndoProcedure = "";

        if (ThisUndoProcedure != "") // If it isn't empty
        {
            Manager.ChosenUndoProcedure = ThisUndoProcedure;
            Manager.ChosenUndoProcedureInt = 0;
        }

        else if (ThisUndoProcedureInt != 0) // Checks if it has an integer.
        {
            Manager.ChosenUndoProcedureInt = ThisUndoProcedureInt;
            Manager.ChosenUndoProcedure = "";
        }
    }

    public void ToldOptionNoUndo()
    {
        ConsideringThisProcedure = false;
        Manager.ConsideringUndoProcedure = false;
        Manager.ChosenUndoProcedureInt = 0;
        Manager.ChosenUndoProcedure = "";
    }

    public void UndoneProcedure()
    {
        // Matches by name when the manager holds no number, or by number when the manager holds an
        // empty name, and this button must still be active. Example: ThisUndoProcedureInt 2,
        // manager number 2 and manager name empty pass the second test.
        if (ThisButton2Itself.activeSelf && ThisUndoProcedure == Manager.ChosenUndoProcedure && Manager.ChosenUndoProcedureInt == 0 || ThisButton2Itself.activeSelf && ThisUndoProcedureInt == Manager.ChosenUndoProcedureInt && Manager.ChosenUndoProcedure == "")
        {
            ThisTrueButton.interactable = true; // Re-enables the button.
            if (ThisTrueOrganButton != null) // If there is an organ button attached.
            {
                ThisTrueOrganButton.interactable = true; // Re-enables the button.
            }

            Completed = false; // Completed is set to false so procedure can be undone.

            Manager.UndoingAudio.Play(0);
            // Both coroutines start together. The status text types at once, and after three
            // seconds the feedback text replaces it.
            StartCoroutine(UndoProcedureFeedback());
            StartCoroutine(UndoingProcedureTextType());

            if (ShouldBeUndone == false)
            {
                Manager.CorrectProceduresCounter -= 1;
            }
        }
    }

    private IEnumerator UndoingProcedureTextType()
    {
        UndoFeedbackText.text = "";

        foreach (char letter in UndoingProcedureText.ToCharArray())
        {
            UndoFeedbackText.text += letter;
            yield return new WaitForSeconds(Manager.textSpeed);            
        }
    }
    private IEnumerator UndoProcedureFeedback()
    {
        // A click during the feedback shows the whole text at once. The manager is told, the panel
        // is closed and this button is hidden only after the loop ends.
        yield return new WaitForSeconds(3.0f);
        UndoFeedbackText.text = "";

        foreach (char letter in UndoneProcedureFeedback.ToCharArray())
        {
            if (Input.GetMouseButton(0)) // If user clicks, skip text animation.
            {
                UndoFeedbackText.text = UndoneProcedureFeedback;
                break; // Stops the animation.
            }
            else
            {
                TextSound.CurrentChar++; // Adds if new letter.
                TextSound.PlayTextSound(); // Plays sound, if needed.

                UndoFeedbackText.text += letter;
                yield return new WaitForSeconds(Manager.textSpeed);
            }
        }
        Manager.ProcedureUndone();

        AnimatorScript.UndoClose();

        DeActivate();
    }

    public void DeActivate()
    {
        ThisButton2Itself.SetActive(false);
    }
}
