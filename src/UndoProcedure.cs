using UnityEngine;

/// <summary>
/// Start and Update are empty, so the only thing this holds is NewAnimator.
/// </summary>
public class UndoProcedure : MonoBehaviour // Class independent to the mesh renderer to show undone procedures.
{

    [SerializeField] private Animator NewAnimator;

    void Start()
    {
    }

    void Update()
    {

    }
}
