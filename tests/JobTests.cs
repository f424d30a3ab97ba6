/*
 * Plays each job on a fresh scene: xUnit makes a new instance per test, and the constructor of
 * SurgeryScene builds the scene before one frame runs Start. The helpers read panels by name, the
 * shared display, and the manager's undo choice. Time.Advance drives the coroutines, so each delay
 * is checked by advancing to just before it and then past it. The clock, the running-behaviour
 * list, the mouse flag and the loaded scene are static, so their values carry over between tests
 * in one run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests : SurgeryScene // Each job played on the example's scene, then the rules the jobs rest on.
{
    public JobTests()
    {
        Time.Advance(0.01); // First frame: Start.
    }

    /// <summary>
    /// Single throws if no panel or more than one has the name, and the results keep the order of
    /// the names.
    /// </summary>
    private bool[] Active(params string[] names) => names.Select(name => Panels.Single(panel => panel.name == name).activeSelf).ToArray();

    /// <summary>
    /// ("", null, null) means a cleared display.
    /// </summary>
    private (string, Mesh, Material) Display() => (DisplayText.text, DisplayMesh.mesh, DisplayRenderer.material);

    private (bool, string, int) UndoChoice() => (Manager.ConsideringUndoProcedure, Manager.ChosenUndoProcedure, Manager.ChosenUndoProcedureInt);

    private void Confirm() // The confirm button tells every entry.
    {
        UndoLung.UndoneProcedure();
        UndoScalpel.UndoneProcedure();
    }

    [Fact]
    public void IntroFadeAndDisplayPanel()
    {
        // The scene was saved with "New Text", a mesh and a material, so this checks that the
        // first frame cleared them.
        Assert.Equal(("", null, null), Display());
        OtherAnimationScript.OnFadeInComplete();
        OtherAnimationScript.DisplayPanelClose();
        // Triggers are kept in order from construction on, so this checks both which calls were
        // made and their order.
        Assert.Equal(new[] { "IsFadingIn", "IsOpeningDisplay", "IsClosingDisplay" }, OtherAnimator.Triggers);
        Assert.Equal(new[] { true, false }, Active("Display panel", "Fade panel"));
    }

    [Fact]
    public void ChoosingAProcedure()
    {
        PanelsManager.HideProcedureButtons();
        Assert.Equal(new[] { false, false }, Active("Place organ", "Undo procedure"));
        // Each start follows a hover and a shown End surgery button, so the test checks that every
        // start clears the display, hides that button and opens its own panel.
        var starts = new (System.Action, string)[] { (PlaceOrganProcedure.PlaceOrganStart, "Organs"), (PlaceOrganProcedure.RemoveObjectStart, "Foreign bodies"), (PlaceOrganProcedure.UndoProcedureStart, "Undo") };
        foreach (var (start, panel) in starts)
        {
            Heart.DisplayOrganDescritpion();
            PanelsManager.EndSurgeryButton.SetActive(true);
            start();
            Assert.Equal(("", null, null), Display());
            Assert.Equal(new[] { true, false }, Active(panel, "End surgery button"));
        }
    }

    [Fact]
    public void OrganInformationOnHover()
    {
        Assert.Equal("Lung", Lung.ButtonOrganName);
        Lung.DisplayOrganDescritpion();
        // Ten frames at textSpeed 0.05 give the three letters asserted below.
        Time.Advance(0.1);
        Assert.Equal(("Bre", Lung.organ.OrganMesh, Lung.organ.OrganMaterial), Display());
        Assert.Equal(new Vector3(2, 2, 2), DisplayMesh.transform.localScale);
        Assert.Single(TextAudio.Played); // On the second letter of three.
        // Hovering again restarts the typing, so after 0.05 s only two letters show.
        Lung.DisplayOrganDescritpion();
        Time.Advance(0.05);
        Assert.Equal("Br", DisplayText.text); // Typed again from the start.
    }

    [Fact]
    public void OrganDisplayHeldMouseAndLeaving()
    {
        Input.MouseHeld = true;
        Heart.DisplayOrganDescritpion();
        Input.MouseHeld = false;
        Assert.Equal("Pumps blood.", DisplayText.text);
        Assert.Empty(TextAudio.Played);
        // The typing is left unfinished; 1 s after leaving, the display is still empty, so leaving
        // stops it.
        Lung.DisplayOrganDescritpion();
        Lung.DisplayOrganDescritpionNone();
        Time.Advance(1);
        Assert.Equal(("", null, null), Display());
    }

    [Fact]
    public void ChoosingAnOrganAndItsLocation()
    {
        Organ heart = Heart.organ;
        // The organ panel is shown first, so the test can check that choosing an organ keeps it
        // shown.
        PanelsManager.ShowOrganButtons();
        Heart.TellManager();
        // Choosing copies the organ's data and button into Manager and disables the heart's
        // button.
        Assert.Equal(("Heart", heart.OrganMesh, heart.OrganMaterial, heart.OrganScale, heart.OrganSprite, Heart.ThisOrgan, false),
            (Manager.ChosenOrgan, Manager.ChosenOrganMesh, Manager.ChosenOrganMaterial, Manager.ChosenOrganScale, Manager.ChosenOrganSprite, Manager.ChosenOrganButton, Heart.ThisOrgan.interactable));
        Assert.Equal(new[] { true }, Active("Organs"));
        PanelsManager.ShowLocationButtons();
        PanelsManager.ShowLocationAttachOption();
        Assert.Equal(new[] { false, true, true, false }, Active("Organs", "Locations", "Attach option", "Location instruction"));
        PanelsManager.ShowOrganButtons();
        PanelsManager.HideOrganButtons();
        PanelsManager.HideLocationAttachOption();
        Assert.Equal(new[] { false, false, true }, Active("Organs", "Attach option", "Location instruction"));
        Lung.OrganLocationBack(); // Not the chosen organ: the placed lung stays disabled.
        Heart.OrganLocationBack();
        Assert.Equal((true, false), (Heart.ThisOrgan.interactable, Lung.ThisOrgan.interactable));
        // Other panels are opened and the undo flag is set, so the test checks that
        // BackToProcedures closes them all, shows the procedure and End surgery buttons again, and
        // clears the flag.
        PanelsManager.HideProcedureButtons();
        PlaceOrganProcedure.RemoveObjectStart();
        PlaceOrganProcedure.UndoProcedureStart();
        Manager.WasUndoneBool = true;
        PanelsManager.BackToProcedures();
        Assert.Equal(new[] { true, false, false, false, false, true }, Active("Place organ", "Organs", "Locations", "Foreign bodies", "Undo", "End surgery button"));
        Assert.False(Manager.WasUndoneBool);
    }

    [Fact]
    public void ForeignBodyPanels()
    {
        PanelsManager.ShowForeignBodies();
        PanelsManager.ShowForeignBodiesRemoveOption();
        Assert.Equal(new[] { true, true, false }, Active("Foreign bodies", "Remove option", "Foreign body instruction"));
        PanelsManager.HideForeignBodiesRemoveOption();
        PanelsManager.HideForeignBodies();
        Assert.Equal(new[] { false, false, true }, Active("Foreign bodies", "Remove option", "Foreign body instruction"));
    }

    [Fact]
    public void UndoingACompletedProcedure()
    {
        PanelsManager.ShowUndoLocations();
        PanelsManager.ShowUndoProcedureOptions();
        Assert.Equal(new[] { true, true, false }, Active("Undo", "Undo options", "Undo instruction"));
        PanelsManager.HideUndoProcedureOptions();
        PanelsManager.HideUndoLocations();
        Assert.Equal(new[] { false, false, true }, Active("Undo", "Undo options", "Undo instruction"));

        // Hovering a completed entry shows its mesh, material and scale but leaves the text empty.
        UndoLung.DisplayCompletedProcedure();
        Assert.Equal(("", Lung.organ.OrganMesh, Lung.organ.OrganMaterial), Display());
        Assert.Equal(new Vector3(2, 2, 2), DisplayMesh.transform.localScale);
        UndoLung.ShouldBeUndone = false; // The lung was placed right.
        UndoLung.TellManagerUndo();
        // The lung entry is chosen by name, so the number stays 0.
        Assert.Equal((true, "Lung", 0), UndoChoice());
        Confirm();
        // Confirm tells both entries, but only the chosen one is undone: the lung's buttons come
        // back, the scalpel button stays disabled, and the counter falls from 1 to 0.
        Assert.Equal((true, true, false), (Lung.ThisOrgan.interactable, UndoLung.ThisTrueButton.interactable, UndoScalpel.ThisTrueButton.interactable));
        Assert.Equal((false, true, 0), (UndoLung.Completed, UndoScalpel.Completed, Manager.CorrectProceduresCounter));
        Assert.Equal("Undoing", UndoingAudio.Played.Single().name);
        // 298 frames stay just under the 3 s wait.
        Time.Advance(2.98);
        Assert.Equal("Undoing...", DisplayText.text); // The feedback waits 3 s.
        Time.Advance(1);
        Assert.Equal("The lung is out.", DisplayText.text);
        // After the wait, the choice is cleared and WasUndoneBool is set, as
        // Manager.ProcedureUndone does; the undo panel closes and the entry is hidden.
        Assert.Equal(((false, "", 0), true), (UndoChoice(), Manager.WasUndoneBool));
        Assert.Equal(new[] { "IsClosingUndo" }, UndoAnimator.Triggers);
        Assert.Equal(new[] { false, true }, Active("Undo lung", "Undo scalpel"));
        UndoLung.TellManagerUndo();
        Confirm();
        Assert.Single(UndoingAudio.Played); // The hidden entry is not undone again.
    }

    [Fact]
    public void UndoByNumberKeepsTheHoverAndActsOnlyOnTheActiveChoice()
    {
        UndoLung.DisplayCompletedProcedure();
        UndoLung.TellManagerUndo();
        UndoLung.DisplayCompletedProcedureNone();
        UndoScalpel.DisplayCompletedProcedure();
        Assert.Equal("Lung", DisplayMesh.mesh.name); // Kept while the lung is considered.
        // Leaving the options without undoing clears the choice, so a new hover can replace the
        // lung.
        UndoLung.ToldOptionNoUndo();
        Assert.Equal((false, "", 0), UndoChoice());
        UndoScalpel.DisplayCompletedProcedure();
        Assert.Equal("Scalpel", DisplayMesh.mesh.name);
        UndoScalpel.DisplayCompletedProcedureNone();
        Assert.Equal(("", null, null), Display());
        // The scalpel is chosen by its number, 2, with the name left "".
        UndoScalpel.TellManagerUndo();
        Assert.Equal((true, "", 2), UndoChoice());
        Confirm();
        // The mouse is held across the 3 s mark, and the feedback still appears on time.
        Time.Advance(2.9);
        Input.MouseHeld = true;
        Time.Advance(0.2);
        Input.MouseHeld = false;
        Assert.Equal("The scalpel is back.", DisplayText.text);
        Assert.Equal((false, "", 0), UndoChoice());
        // The scalpel button comes back, the lung stays placed and disabled, and the counter stays
        // at 1.
        Assert.Equal((true, false, 1), (UndoScalpel.ThisTrueButton.interactable, Lung.ThisOrgan.interactable, Manager.CorrectProceduresCounter));
        UndoScalpel.TellManagerUndo();
        Confirm();
        Assert.Single(UndoingAudio.Played); // The hidden entry is not undone again.
    }

    [Fact]
    public void EndingTheSurgeryAndTheVitalSigns()
    {
        OtherAnimationScript.OnFadeInComplete();
        Heart.DisplayOrganDescritpion();
        // Fading out clears the hovered description and sets the trigger, while the vital signs
        // stay hidden until the fade completes.
        OtherAnimationScript.FadeOut();
        Assert.Equal(("", null, null), Display());
        Assert.Equal("IsFadingOut", OtherAnimator.Triggers.Last());
        Assert.Equal(new[] { true, false }, Active("Fade panel", "Vital signs"));
        OtherAnimationScript.OnFadeOutComplete();
        // The frames after the fade completes run Start on the now-active vital signs, which plays
        // the heartbeat once.
        Time.Advance(0.02);
        Assert.Equal(new[] { true }, Active("Vital signs"));
        Assert.Equal("Heartbeat", VitalSignsAudio.Played.Single().name);
        VitalSigns.OnAnimationEnd();
        Assert.Equal(new[] { false }, Active("Vital signs"));
    }

    [Fact]
    public void OutroAndEnding()
    {
        // The fade-in hides the outro fade panel and shows the ending; the fade-out loads scene 0
        // again.
        Outro.OutroFadeIn();
        Outro.OnOutroFadeInComplete();
        Assert.Equal(new[] { false, true }, Active("Outro fade panel", "Ending panel"));
        Outro.OutroFadeOut();
        Outro.OnOutroFadeOutComplete();
        Assert.Equal(new[] { "OutroFadeIn", "OutroFadeOut" }, OutroAnimator.Triggers);
        Assert.Equal(0, SceneManager.LoadedScene);
    }
}
