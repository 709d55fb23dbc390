/*
 * Plays the engine's part for the example effect by hand. It builds the effect and broadcasts
 * Awake and Start, then calls each controller setter in turn and prints every system's values
 * after each call. Last, it drives one Update through the test colour driver and switches the mode
 * to Play to show the gizmo hiding.
 */
using System;
using Evvavo;
using Evvavo.Public;
using Evvavo.Types.Fireworks_526ca583207d4f8e8d9c3a43e0fc4232;
using ParticlesSystemLibrary;
using UnityEngine;

var (root, gizmo) = EffectPrefab.Build();
var controller = root.GetComponent<ParticleSystemController>();
var systems = root.GetComponentsInChildren<ParticleSystem>();

// This is set before Start is broadcast because the tests show that the gizmo's visibility is
// decided from this flag at Start.
ProjectData.IsDesktopEditor = true;
root.BroadcastMessage("Awake");
root.BroadcastMessage("Start");
Print("start");

controller.SetColor(new Color(0.5f, 0.25f, 0f));
Print("SetColor(0.5, 0.25, 0)");
// Modifiers scale each system's starting value, not its current one: rate 2 gives Sparks 10 × 2 =
// 20 and Smoke 40. Gravity and rotation take the given value as it is.
controller.SetEmissionRateModifier(2f);
Print("SetEmissionRateModifier(2)");
controller.SetLifetimeModifier(3f);
Print("SetLifetimeModifier(3)");
controller.SetParticlesSpeedModifier(0.5f);
Print("SetParticlesSpeedModifier(0.5)");
controller.SetEmitterRadiusModifier(2f);
Print("SetEmitterRadiusModifier(2)");
controller.SetStartSizeModifier(4f);
Print("SetStartSizeModifier(4)");
controller.SetGravityModifier(-1f);
Print("SetGravityModifier(-1)");
controller.SetStartRotationModifier(90f);
Print("SetStartRotationModifier(90)");
controller.SetEmitterShape(EmissionForm.Cone.ToParticleShape());
Print("SetEmitterShape(EmissionForm.Cone)");
controller.SetPlaybackPlay();
Print("SetPlaybackPlay()");
controller.SetPlaybackStop();
Print("SetPlaybackStop()");
controller.SetPlaybackAbort();
Print("SetPlaybackAbort()");

var tester = root.GetComponent<TestColorSetter>();
tester.Color = new Color(1f, 0f, 0f);
tester.Time = 1f;
tester.Speed = 1f;
// Time and Speed scale lifetime and speed from their starting values, so 1 and 1 bring Sparks back
// to lifetime 1 and speed 2.
root.BroadcastMessage("Update");
Print("Update with TestColorSetter (1, 0, 0), Time 1, Speed 1");

Console.WriteLine($"gizmo active in the desktop editor: {gizmo.activeSelf}");
foreach (var subscriber in root.GetComponentsInChildren<ISwitchModeSubscriber>(true))
    subscriber.OnSwitchMode(GameMode.Play, GameMode.Editor);
Console.WriteLine($"gizmo active after switching to Play: {gizmo.activeSelf}");

void Print(string step)
{
    Console.WriteLine($"{step}: IsPlaying {controller.IsPlaying}");
    foreach (var system in systems)
    {
        var main = system.main;
        Console.WriteLine($"  {system.gameObject.name}: colour {main.startColor.mode} {main.startColor.colorMin}..{main.startColor.colorMax}" +
            $" rate {system.emission.rateOverTime.constant} lifetime {main.startLifetime.constant}" +
            $" speed {main.startSpeed.constant} radius {system.shape.radius} size {main.startSize.constant}" +
            $" gravity {main.gravityModifier.constant} rotation {main.startRotation.constant}" +
            $" shape {system.shape.shapeType} time {system.time}");
    }
}
