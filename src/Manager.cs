/*
 * Holds state that other behaviours share: the typing speed, the undo sound, the count of correct
 * procedures, the chosen organ's data and the pending undo choice. It also shows the vital signs
 * when the surgery ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    public float textSpeed; // Seconds a letter.
    public AudioSource UndoingAudio;
    public int CorrectProceduresCounter;

    public string ChosenOrgan;
    public Mesh ChosenOrganMesh;
    public Material ChosenOrganMaterial;
    public Vector3 ChosenOrganScale;
    public Button ChosenOrganButton;
    public Sprite ChosenOrganSprite;

    public bool WasUndoneBool;
    public bool ConsideringUndoProcedure;
    public string ChosenUndoProcedure;
    /// <summary>
    /// The undo choice is named by ChosenUndoProcedure or numbered by this field; "" with 0 means
    /// no choice, which is what ProcedureUndone leaves.
    /// </summary>
    public int ChosenUndoProcedureInt;

    [SerializeField] private GameObject VitalSigns;

    public void EndSurgeryButton() // Opens vital signs.
    {
        VitalSigns.SetActive(true);
    }

    public void ProcedureUndone() // Clears the undo choice, so other procedures can be chosen again.
    {
        ConsideringUndoProcedure = false;
        ChosenUndoProcedure = "";
        ChosenUndoProcedureInt = 0;
        WasUndoneBool = true;
    }
}
