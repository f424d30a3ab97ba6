// Plays the surgery scene as a player would, through every job of the game, and prints what the player sees.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

SurgeryScene scene = new SurgeryScene();
PanelsManager panels = scene.PanelsManager;

// Each call prints one step: the active panels, the display text, the display mesh name (or "no")
// and its x scale, and the disabled buttons. It also prints every trigger set so far on the three
// animators, the number of letter sounds, the undo and heartbeat clips played, and the
// correct-procedure counter. Triggers and sounds pile up, so each print lists everything since the
// scene was built.
void Show(string step)
{
    string Names(IEnumerable<Object> objects) => string.Join(", ", objects.Select(named => named.name));
    Console.WriteLine($"{step}\n  shown: {Names(scene.Panels.Where(panel => panel.activeSelf))}\n  display: \"{scene.DisplayText.text}\", "
        + $"{scene.DisplayMesh.mesh?.name ?? "no"} mesh, scale {scene.DisplayMesh.transform.localScale.x}; disabled: {Names(scene.Buttons.Where(button => !button.interactable))}\n"
        + $"  triggers: {string.Join(", ", scene.OtherAnimator.Triggers.Concat(scene.UndoAnimator.Triggers).Concat(scene.OutroAnimator.Triggers))}; "
        + $"sounds: {scene.TextAudio.Played.Count} letter, {Names(scene.UndoingAudio.Played.Concat(scene.VitalSignsAudio.Played))}; correct procedures: {scene.Manager.CorrectProceduresCounter}");
}

// One 0.01 s step is one frame, and that frame calls Start on every active behaviour that has not
// started yet.
Time.Advance(0.01); // First frame: Start.
scene.UndoLung.ShouldBeUndone = false; // The lung was placed right.
scene.OtherAnimationScript.OnFadeInComplete();
Show("faded in");
scene.OtherAnimationScript.DisplayPanelClose();
panels.HideProcedureButtons();
scene.PlaceOrganProcedure.PlaceOrganStart();
Show("display closed; place an organ");

scene.Heart.DisplayOrganDescritpion();
// Each Advance runs one frame per hundredth of a second, so 0.3 s is 30 frames in which the typing
// coroutine may add letters.
Time.Advance(0.3);
Show("hover the heart for 0.3 s");
scene.Heart.DisplayOrganDescritpionNone();
scene.Lung.DisplayOrganDescritpion();
Time.Advance(1);
Show("leave it, hover the lung for 1 s");
scene.Lung.DisplayOrganDescritpionNone();
// With the mouse held during the hover, the tests expect the whole description at once and no
// letter sound.
Input.MouseHeld = true;
scene.Heart.DisplayOrganDescritpion();
Input.MouseHeld = false;
Show("leave it, hover the heart with the mouse held");

scene.Heart.TellManager();
panels.ShowLocationButtons();
panels.ShowLocationAttachOption();
Show("choose the heart and a location");
panels.HideLocationAttachOption();
scene.Lung.OrganLocationBack(); // A slip: the lung was not chosen.
scene.Heart.OrganLocationBack();
panels.BackToProcedures();
Show("back on the lung (a slip, no change), on the heart, and to the procedures");

panels.HideProcedureButtons();
scene.PlaceOrganProcedure.RemoveObjectStart();
panels.ShowForeignBodiesRemoveOption();
Show("remove an object; a foreign body chosen");
panels.HideForeignBodiesRemoveOption();
panels.HideForeignBodies();
panels.BackToProcedures();
panels.HideProcedureButtons();
scene.PlaceOrganProcedure.UndoProcedureStart();
scene.UndoLung.DisplayCompletedProcedure();
scene.UndoLung.TellManagerUndo();
panels.ShowUndoProcedureOptions();
scene.UndoScalpel.DisplayCompletedProcedure();
Show("undo a procedure; the lung chosen, the scalpel hovered");
scene.UndoLung.ToldOptionNoUndo();
panels.HideUndoProcedureOptions();
scene.UndoScalpel.DisplayCompletedProcedure();
// The scalpel entry is chosen by its number and the lung entry by its name, as the tests'
// undo-choice checks show.
foreach (UndoButtons chosen in new[] { scene.UndoScalpel, scene.UndoLung }) // By number, then by name.
{
    chosen.TellManagerUndo();
    scene.UndoLung.UndoneProcedure(); // The confirm button tells every entry.
    scene.UndoScalpel.UndoneProcedure();
    // The first print, 1 s after confirming, still falls inside the 3 s feedback wait; after 3 s
    // more, the second print falls past it.
    Time.Advance(1);
    Show($"{chosen.name} confirmed: undoing");
    Time.Advance(3);
    Show("3 s later");
}
panels.BackToProcedures();

// The tests show that fading out clears the display and adds the IsFadingOut trigger.
scene.OtherAnimationScript.FadeOut();
Show("end the surgery: fading out");
scene.OtherAnimationScript.OnFadeOutComplete();
// The vital-signs object is active now, so this frame runs its Start.
Time.Advance(0.01);
Show("fade-out complete: vital signs");
scene.VitalSigns.OnAnimationEnd();
scene.Outro.OutroFadeIn();
scene.Outro.OnOutroFadeInComplete();
Show("vital signs ended; outro faded in: the ending");
scene.Outro.OutroFadeOut();
scene.Outro.OnOutroFadeOutComplete();
// Loading a scene also clears the list of running behaviours, so no Start or coroutine runs after
// this.
Show($"outro faded out: scene {SceneManager.LoadedScene} loaded again");
