/*
 * Toggles the active state of the surgery UI panels: the procedure buttons, the organ and location
 * pickers, the foreign-body and undo panels, and their option subpanels. Each Show/Hide pair for
 * an option subpanel swaps the subpanel with its instruction text. BackToProcedures returns from
 * any of these flows to the procedure list. ClearDisplay empties the separate display panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PanelsManager : MonoBehaviour
{
    public Manager Manager;

    [SerializeField] public Button[] ProcedureButtons;
    [SerializeField] public GameObject OrgansParent;
    [SerializeField] public GameObject LocationsParent;
    [SerializeField] public GameObject AttachOptionParent;
    [SerializeField] public GameObject LocationInstructionText;
    [SerializeField] public GameObject ForeignBodyParent;
    [SerializeField] public GameObject RemoveOptionParent;
    [SerializeField] public GameObject ForeignBodyInstructionText;
    [SerializeField] public GameObject UndoParent;
    [SerializeField] public GameObject UndoOptionsParent;
    [SerializeField] public GameObject UndoInstructionText;

    /// <summary>
    /// These description panel fields are emptied once at start. They are separate from the display
    /// panel fields below, which ClearDisplay resets.
    /// </summary>
    [SerializeField] public TextMeshProUGUI DescriptionText;
    [SerializeField] public MeshFilter MeshFilter;
    [SerializeField] public MeshRenderer MeshRenderer;

    [SerializeField] public TextMeshProUGUI DisplayText;
    [SerializeField] public MeshFilter DisplayMeshFilter;
    [SerializeField] public MeshRenderer DisplayMeshRenderer;
    
    [SerializeField] public GameObject EndSurgeryButton;

    [SerializeField] private Button[] UnselectedUndoButtons;

    /// <summary>
    /// BackToProcedures deactivates every panel in this list, whichever flow was open.
    /// </summary>
    public List<GameObject> SecondaryPanels = new List<GameObject>();


    /// <summary>
    /// Clears the description text, mesh and material so that nothing is shown before a choice is
    /// made.
    /// </summary>
    void Start()
    {
        DescriptionText.text = "";
        MeshFilter.mesh = null;
        MeshRenderer.material = null;
    }

    public void HideProcedureButtons()
    {
        foreach(Button button in ProcedureButtons)
        {
            button.gameObject.SetActive(false); // Hides procedures.
        }
    }

    public void ShowProcedureButtons()
    {
        foreach (Button button in ProcedureButtons)
        {
            button.gameObject.SetActive(true); // Shows procedures.
        }
    }

    // PLACING ORGANS

    public void ShowOrganButtons() // Opens organ options panel.
    {
       OrgansParent.SetActive(true);
    }
    
    public void HideOrganButtons() // Closes organ options panel.
    {
        OrgansParent.SetActive(false);
    }
    
    public void ShowLocationButtons() // Opens location options panel.
    {
        LocationsParent.SetActive(true);
        // Opening the locations panel also closes the organ list, so choosing an organ moves
        // straight on to picking its location.
        OrgansParent.SetActive(false);
    }
    
    public void HideLocationsButton() // Closes location options panel.
    {
       LocationsParent.SetActive(false);
    }

    // REMOVING OBJECTS

    public void ShowForeignBodies() // Opens foreign body options panel.
    {
        ForeignBodyParent.SetActive(true);
    }

    public void HideForeignBodies()  // Closes foreign body options panel.
    {
        ForeignBodyParent.SetActive(false);
    }

    /// <summary>
    /// Showing the remove option hides the foreign-body instruction text, and the hide method
    /// restores it, so the option and the instruction swap places.
    /// </summary>
    public void ShowForeignBodiesRemoveOption()
    {
        RemoveOptionParent.SetActive(true);
        ForeignBodyInstructionText.SetActive(false);
    }

    public void HideForeignBodiesRemoveOption()
    {
        RemoveOptionParent.SetActive(false);
        ForeignBodyInstructionText.SetActive(true);
    }

    public void ShowLocationAttachOption() // Opens attaching option panel.
    {
        AttachOptionParent.SetActive(true);
        LocationInstructionText.SetActive(false);
    }

    public void HideLocationAttachOption() // Closes attaching option panel.
    {
        AttachOptionParent.SetActive(false);
        LocationInstructionText.SetActive(true);
    }

    public void ShowUndoLocations() // Opens Undo Procedure panel.
    {
        UndoParent.SetActive(true);
    }

    public void HideUndoLocations() // Hides Undo Procedure panel.
    {
        UndoParent.SetActive(false);
    }

    public void ShowUndoProcedureOptions()
    {
        UndoOptionsParent.SetActive(true);
        UndoInstructionText.SetActive(false);
    }

    public void HideUndoProcedureOptions()
    {
        UndoOptionsParent.SetActive(false);
        UndoInstructionText.SetActive(true);
    }

    /// <summary>
    /// Resets the manager's undone flag, restores the procedure buttons, and hides the locations
    /// panel and every secondary panel. It also brings back the End Surgery button that the
    /// PlaceOrganProcedure start methods hide.
    /// </summary>
    public void BackToProcedures() // Returns to available procedures.
    {      
        Manager.WasUndoneBool = false; // Fixes error to show completed undone procedures again.
        ShowProcedureButtons(); // Shows procedure buttons.
        HideLocationsButton(); // Hides locations button.

        foreach (GameObject panel in SecondaryPanels) // Closes the panel it came from.
        {
            panel.SetActive(false);
        }

        EndSurgeryButton.SetActive(true);
    }

    // CLEARING OF DISPLAY

    public void ClearDisplay()
    {
        // Clears only the display panel's text, mesh and material. The description panel fields
        // and the mesh scale are left unchanged.
        DisplayText.text = "";

        DisplayMeshFilter.mesh = null;
        DisplayMeshRenderer.material = null;
    }

}
