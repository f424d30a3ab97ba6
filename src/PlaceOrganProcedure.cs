/*
 * Opens the panel for one of three procedures: place organ, remove object or undo. Each start
 * first clears the shared display and hides the End Surgery button, which
 * PanelsManager.BackToProcedures shows again.
 */
using UnityEngine;
using TMPro;

public class PlaceOrganProcedure : MonoBehaviour
{
    public PanelsManager PanelsManager;
    /// <summary>
    /// These methods switch on only AvailableOrgansPanel, ForeignObjectsPanel and UndoPanel.
    /// </summary>
    [SerializeField] public GameObject AvailableOrgansPanel;
    [SerializeField] public GameObject OrgansPanel;
    [SerializeField] public GameObject PlacesPanel;
    [SerializeField] public GameObject ForeignObjectsPanel;
    [SerializeField] public GameObject UndoPanel;



    public void PlaceOrganStart()
    {
        PanelsManager.ClearDisplay(); // Clears display panel.
        PanelsManager.EndSurgeryButton.SetActive(false);


        AvailableOrgansPanel.SetActive(true);
    }

    public void RemoveObjectStart()
    {
        PanelsManager.ClearDisplay(); // Clears display panel.
        PanelsManager.EndSurgeryButton.SetActive(false);

        ForeignObjectsPanel.SetActive(true);
    }

    public void UndoProcedureStart()
    {
        PanelsManager.ClearDisplay(); // Clears display panel.
        PanelsManager.EndSurgeryButton.SetActive(false);
        UndoPanel.SetActive(true);
    }
}
