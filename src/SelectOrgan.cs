/*
 * Only stores serialized references and a chosen organ name; it defines no methods of its own.
 */
using UnityEngine;

public class SelectOrgan : MonoBehaviour
{
    public Manager Manager;
    public PlaceOrganProcedure PlaceOrganProcedure;
    public CheckOrganPlacement CheckOrganPlacement;
    [SerializeField] public string ChosenOrgan;
    [SerializeField] public GameObject OrgansPanel;
    [SerializeField] public GameObject PlacesPanel;
}
