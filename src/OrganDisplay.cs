using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One organ choice button. Hovering shows the organ's mesh and types its description. Clicking
/// records the organ as the choice in Manager.
/// </summary>
public class OrganDisplay : MonoBehaviour
{
    public Organ organ;
    public Manager Manager;
    public TextSound TextSound;

    [SerializeField] public Button ThisOrgan;
    [SerializeField] public string ButtonOrganName;
    [SerializeField] public TextMeshProUGUI OrganDescriptionText;
    [SerializeField] public MeshFilter OrganMeshFilter;
    [SerializeField] public MeshRenderer OrganMeshRenderer;

    void Start()
    {
        // This overwrites any name set in the Inspector, so OrganLocationBack compares against the
        // organ asset's name.
        ButtonOrganName = organ.OrganName; // Gives the button the name it should display.
    }

    public void DisplayOrganDescritpion()
    {
        // Displays the description of the organ belonging to the button.
        OrganMeshFilter.mesh = organ.OrganMesh;
        OrganMeshRenderer.material = organ.OrganMaterial;
        OrganMeshFilter.transform.localScale = organ.OrganScale;
        // This stops only this component's coroutines. It keeps an earlier description from still
        // appending letters into the same text.
        StopAllCoroutines();
        StartCoroutine(TypeText());
    }

    private IEnumerator TypeText()
    {
        OrganDescriptionText.text = "";

        foreach (char letter in organ.OrganDescription.ToCharArray())
        {
            // The mouse is checked once per letter, after each wait. Holding the button at start
            // shows the full text at once.
            if (Input.GetMouseButton(0)) // If user clicks, skip text animation.
            {
                OrganDescriptionText.text = organ.OrganDescription;
                break; // Stops the animation.
            }
            else
            {
                // CurrentChar is shared on TextSound and never reset here, so the sound pattern
                // carries on across descriptions.
                TextSound.CurrentChar++; // Adds if new letter.
                TextSound.PlayTextSound(); // Plays sound, if needed.

                OrganDescriptionText.text += letter;
                yield return new WaitForSeconds(Manager.textSpeed);
            }           
        }
    }

    public void DisplayOrganDescritpionNone()
    {
        // Removes the description of the organ belonging to the button.
        OrganDescriptionText.text = "";
        OrganMeshFilter.mesh = null;
        OrganMeshRenderer.material = null;
        StopAllCoroutines();
    }

    public void TellManager()
    {
        Manager.ChosenOrgan = ButtonOrganName; // Tells the manager which organ is chosen.
        ThisOrgan.interactable = false; // Disables chosen option.
        Manager.ChosenOrganMesh = organ.OrganMesh;
        Manager.ChosenOrganMaterial = organ.OrganMaterial;
        Manager.ChosenOrganScale = organ.OrganScale;
        Manager.ChosenOrganButton = ThisOrgan;
        Manager.ChosenOrganSprite = organ.OrganSprite;
    }

    public void OrganLocationBack()
    {
        // Matching is by name, so every button whose organ has the chosen name is re-enabled.
        if (Manager.ChosenOrgan == ButtonOrganName) // Checks if the organ button was the chosen organ.
        {
            ThisOrgan.interactable = true; // Re-enables option.
        }
    }
}
