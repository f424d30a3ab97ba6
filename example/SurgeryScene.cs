// The host's part: builds the surgery scene as Unity's scene loader would, and sets every serialized field, private ones too.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Each component gets its own GameObject, and fields are wired by reflection, private ones
/// included. JobTests derives from this class, so every test builds the whole scene afresh.
/// </summary>
public class SurgeryScene
{
    /// <summary>
    /// Panels are looked up by name with Single in the tests, so every panel name must be unique;
    /// Show also lists the Buttons whose interactable is false.
    /// </summary>
    public readonly List<GameObject> Panels = new List<GameObject>(); // What the player may see.
    public readonly List<Button> Buttons = new List<Button>();
    public readonly TextMeshProUGUI DisplayText = New<TextMeshProUGUI>("Display text");
    public readonly MeshFilter DisplayMesh = New<MeshFilter>("Display mesh");
    public readonly MeshRenderer DisplayRenderer = New<MeshRenderer>("Display renderer");
    public readonly Animator OtherAnimator = New<Animator>("Other animator"), UndoAnimator = New<Animator>("Undo animator"), OutroAnimator = New<Animator>("Outro animator");
    /// <summary>
    /// VitalSignsAudio is only declared here, because it must be added to the vital-signs object
    /// that the constructor creates later.
    /// </summary>
    public readonly AudioSource TextAudio = New<AudioSource>("Text audio"), UndoingAudio = New<AudioSource>("Undoing audio"), VitalSignsAudio;
    public readonly Manager Manager = New<Manager>("Manager");
    private readonly TextSound TextSound = New<TextSound>("Text sound");
    public readonly PanelsManager PanelsManager = New<PanelsManager>("Panels manager");
    public readonly PlaceOrganProcedure PlaceOrganProcedure = New<PlaceOrganProcedure>("Place organ procedure");
    public readonly OrganDisplay Heart, Lung;
    public readonly UndoButtons UndoLung, UndoScalpel; // Completed procedures: the lung placed, a scalpel removed.
    private readonly AnimatorScript AnimatorScript = New<AnimatorScript>("Animator script");
    public readonly OtherAnimationScript OtherAnimationScript = New<OtherAnimationScript>("Other animation");
    public readonly VitalSignsAnimation VitalSigns;
    public readonly OutroAnimationScript Outro = New<OutroAnimationScript>("Outro animation");
    private readonly EndingManager EndingManager = New<EndingManager>("Ending manager");

    public SurgeryScene()
    {
        DisplayText.text = "New Text"; // As the scene was saved.
        // The tests expect the text, mesh and material to be cleared by the end of the first
        // frame.
        DisplayMesh.mesh = new Mesh();
        DisplayRenderer.material = new Material();
        UndoingAudio.clip = new AudioClip { name = "Undoing" };
        // With AudioFreq 2, the tests count one letter sound while three letters are typed.
        Set(TextSound, "TextClip", new AudioClip { name = "Blip" }, "AudioSource", TextAudio, "AudioFreq", 2);

        // The fade panel starts shown and the display panel hidden; the three instruction panels
        // also start shown.
        GameObject fade = AddPanel("Fade panel", true), display = AddPanel("Display panel", false);
        GameObject organs = AddPanel("Organs", false), locations = AddPanel("Locations", false), foreignBodies = AddPanel("Foreign bodies", false), undo = AddPanel("Undo", false);
        // The objects of the procedure buttons go into Panels too, so Show and the tests can read
        // whether they are shown.
        Button[] procedures = { AddButton("Place organ"), AddButton("Remove object"), AddButton("Undo procedure") };
        Panels.AddRange(System.Array.ConvertAll(procedures, button => button.gameObject));
        // The display text, mesh filter and renderer are given to PanelsManager under two names
        // each, so every route writes to one shared display.
        Set(PanelsManager, "Manager", Manager, "ProcedureButtons", procedures, "OrgansParent", organs, "LocationsParent", locations,
            "AttachOptionParent", AddPanel("Attach option", false), "LocationInstructionText", AddPanel("Location instruction", true),
            "ForeignBodyParent", foreignBodies, "RemoveOptionParent", AddPanel("Remove option", false), "ForeignBodyInstructionText", AddPanel("Foreign body instruction", true),
            "UndoParent", undo, "UndoOptionsParent", AddPanel("Undo options", false), "UndoInstructionText", AddPanel("Undo instruction", true),
            "DescriptionText", DisplayText, "MeshFilter", DisplayMesh, "MeshRenderer", DisplayRenderer,
            "DisplayText", DisplayText, "DisplayMeshFilter", DisplayMesh, "DisplayMeshRenderer", DisplayRenderer,
            "EndSurgeryButton", AddPanel("End surgery button", true));
        PanelsManager.SecondaryPanels.AddRange(new[] { organs, foreignBodies, undo });
        Set(PlaceOrganProcedure, "PanelsManager", PanelsManager, "AvailableOrgansPanel", organs, "ForeignObjectsPanel", foreignBodies, "UndoPanel", undo);

        Heart = AddOrgan("Heart", "Pumps blood.", 1);
        Lung = AddOrgan("Lung", "Breathes air.", 2);
        Lung.ThisOrgan.interactable = false; // Already placed.
        // Neither object is kept in a field; each still joins the running behaviours and gets its
        // Start on the first frame.
        Set(New<SelectOrgan>("Select organ"), "CheckOrganPlacement", New<CheckOrganPlacement>("Check organ placement"));

        Set(AnimatorScript, "UndoAnimator", UndoAnimator.gameObject);
        // The lung entry uses the "Left chest" button as its procedure and the lung's own button
        // as its organ. It is chosen by the name "Lung" and shows the lung's mesh, material and
        // scale 2.
        UndoLung = AddUndo("Undo lung", AddButton("Left chest"), Lung.ThisOrgan, "ThisUndoProcedure", "Lung", "UndoMesh", Lung.organ.OrganMesh, "UndoMaterial", Lung.organ.OrganMaterial, "UndoScale", Lung.organ.OrganScale,
            "UndoneProcedureFeedback", "The lung is out.");
        // The scalpel entry has no organ button and is chosen by the number 2; Set leaves its name
        // as "", and the tests expect exactly that.
        UndoScalpel = AddUndo("Undo scalpel", AddButton("Scalpel"), null, "ThisUndoProcedureInt", 2, "UndoMesh", new Mesh { name = "Scalpel" }, "UndoMaterial", new Material(), "UndoScale", new Vector3(1, 1, 1),
            "UndoneProcedureFeedback", "The scalpel is back.");
        // Undoing the lung brings this counter down to 0, while undoing the scalpel leaves it at
        // 1, as the tests assert.
        Manager.CorrectProceduresCounter = 1; // The lung was placed right.

        Set(OtherAnimationScript, "PanelsManager", PanelsManager, "Manager", Manager, "OtherAnimator", OtherAnimator.gameObject, "FadePanel", fade, "DisplayPanel", display);
        // The object is made inactive just below, so its Start waits until
        // Manager.EndSurgeryButton activates it.
        VitalSigns = New<VitalSignsAnimation>("Vital signs");
        VitalSignsAudio = VitalSigns.gameObject.AddComponent<AudioSource>();
        VitalSigns.gameObject.SetActive(false); // Until the surgery ends.
        Panels.Add(VitalSigns.gameObject);
        Set(VitalSigns, "ThisAnimation", VitalSigns.gameObject, "VSAudioSource", VitalSignsAudio, "VSAudioClip", new AudioClip { name = "Heartbeat" });
        Set(Manager, "textSpeed", 0.05f, "UndoingAudio", UndoingAudio, "VitalSigns", VitalSigns.gameObject);

        Set(Outro, "EndingManager", EndingManager, "OutroAnimator", OutroAnimator.gameObject, "OutroFadePanel", AddPanel("Outro fade panel", true));
        Set(EndingManager, "EndingPanel", AddPanel("Ending panel", false));
        // No fields are set on it, and it is not kept; it only runs through Start like any other
        // behaviour.
        New<UndoProcedure>("Undo procedure");
    }

    /// <summary>
    /// Builds an Organ asset whose mesh carries the organ's name and whose scale is uniform, so
    /// scale 2 gives (2, 2, 2). Its display is wired to the shared text, mesh filter and renderer.
    /// </summary>
    private OrganDisplay AddOrgan(string name, string description, float scale)
    {
        Organ organ = ScriptableObject.CreateInstance<Organ>();
        organ.OrganName = name;
        organ.OrganDescription = description;
        organ.OrganMesh = new Mesh { name = name };
        organ.OrganMaterial = new Material { name = name + " material" };
        organ.OrganScale = new Vector3(scale, scale, scale);
        organ.OrganSprite = new Sprite { name = name + " sprite" };
        OrganDisplay display = New<OrganDisplay>(name + " display");
        Set(display, "organ", organ, "Manager", Manager, "TextSound", TextSound, "ThisOrgan", AddButton(name),
            "OrganDescriptionText", DisplayText, "OrganMeshFilter", DisplayMesh, "OrganMeshRenderer", DisplayRenderer);
        return display;
    }

    /// <summary>
    /// Disables the procedure button and marks the entry as completed, then sets the common fields.
    /// The per-entry fields come last, so they can override a common one. The entry's object joins
    /// Panels, so the tests can see it hidden after an undo.
    /// </summary>
    private UndoButtons AddUndo(string name, Button procedure, Button organ, params object[] fields)
    {
        UndoButtons entry = New<UndoButtons>(name);
        Panels.Add(entry.gameObject);
        procedure.interactable = false; // Completed.
        entry.Completed = true;
        Set(entry, "Manager", Manager, "PanelsManager", PanelsManager, "AnimatorScript", AnimatorScript, "TextSound", TextSound,
            "ThisButton2Itself", entry.gameObject, "ThisTrueButton", procedure, "ThisTrueOrganButton", organ, "UndoingProcedureText", "Undoing...",
            "UndoFeedbackText", DisplayText, "UndoMeshFilter", DisplayMesh, "UndoMeshRenderer", DisplayRenderer);
        Set(entry, fields);
        return entry;
    }

    private Button AddButton(string name)
    {
        Button button = New<Button>(name);
        Buttons.Add(button);
        return button;
    }

    private GameObject AddPanel(string name, bool active)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(active);
        Panels.Add(panel);
        return panel;
    }

    /// <summary>
    /// The component takes the object's name, and a MonoBehaviour also registers for Start on the
    /// first frame in which its object is active.
    /// </summary>
    private static T New<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    private static void Set(object target, params object[] fields) // Pairs of field name and value; strings left empty are "".
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (FieldInfo field in target.GetType().GetFields(Any))
        {
            // Unset string fields then read "" instead of null, as in a saved scene; the second
            // pass can still overwrite them.
            if (field.FieldType == typeof(string) && field.GetValue(target) == null)
            {
                field.SetValue(target, "");
            }
        }
        for (int i = 0; i < fields.Length; i += 2)
        {
            // An unknown field name makes GetField return null and the call throw, and an odd
            // count of arguments runs past the end of the array.
            target.GetType().GetField((string)fields[i], Any).SetValue(target, fields[i + 1]);
        }
    }
}
