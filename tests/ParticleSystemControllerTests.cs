/*
 * Checks the controller against the example effect. xUnit makes a new instance for each test, so
 * every test gets a freshly built tree that has already had Awake and Start broadcast. Tests
 * capture starting values through the stub modules, then call controller or setter methods and
 * compare. ProjectData.IsDesktopEditor is static and outlives a test, so the gizmo test sets it
 * itself.
 */
using System;
using System.Linq;
using Evvavo;
using Evvavo.Public;
using Evvavo.Types.Fireworks_526ca583207d4f8e8d9c3a43e0fc4232;
using ParticlesSystemLibrary;
using UnityEngine;
using Xunit;

public class ParticleSystemControllerTests
{
    private readonly GameObject _root;
    private readonly GameObject _gizmo;
    private readonly ParticleSystemController _controller;
    private readonly ParticleSystem[] _systems;

    public ParticleSystemControllerTests()
    {
        (_root, _gizmo) = EffectPrefab.Build();
        _root.BroadcastMessage("Awake");
        _root.BroadcastMessage("Start");
        _controller = _root.GetComponent<ParticleSystemController>();
        _systems = _root.GetComponentsInChildren<ParticleSystem>();
    }

    // rate, lifetime, speed, radius and size are scaled; gravity and rotation are set as given
    private static float[] Numbers(ParticleSystem system) => new[]
    {
        system.emission.rateOverTime.constant, system.main.startLifetime.constant,
        system.main.startSpeed.constant, system.shape.radius, system.main.startSize.constant,
        system.main.gravityModifier.constant, system.main.startRotation.constant
    };

    [Fact]
    public void SetColorKeepsEachSettersStartingOffsetAndTheTwoColourSpread()
    {
        // MinMaxGradient is a struct, so these are copies of the starting colours that SetColor
        // cannot overwrite.
        var first = _systems[0].main.startColor;
        var second = _systems[1].main.startColor;
        var color = new Color(0.5f, 0.25f, 0f);

        _controller.SetColor(color);

        // Smoke keeps its offset from the first system's starting colour. Its max becomes (0.5,
        // 0.25, 0, 1) + ((0.75, 0.75, 0.75, 1) − (1, 0.5, 0, 1)) = (0.25, 0.5, 0.75, 1), and its
        // min stays (0.25, 0.25, 0.25, 0.5) below that, at (0, 0.25, 0.5, 0.5).
        var secondMax = color + (second.colorMax - first.colorMax);
        Assert.Equal(color, _systems[0].main.startColor.colorMax);
        Assert.Equal(secondMax, _systems[1].main.startColor.colorMax);
        Assert.Equal(secondMax + (second.colorMin - second.colorMax), _systems[1].main.startColor.colorMin);
        Assert.Equal(ParticleSystemGradientMode.TwoColors, _systems[1].main.startColor.mode);
        Assert.Equal(color, _controller.GetColor());
    }

    [Fact]
    public void NumberModifiersScaleEachSystemsStartingValueOrSetTheValue()
    {
        var starts = _systems.Select(Numbers).ToArray();

        // Setting 2 and then 3 shows that modifiers do not compound: Sparks rate ends at 10 × 3 =
        // 30, not 60.
        foreach (var value in new[] { 2f, 3f })
        {
            _controller.SetEmissionRateModifier(value);
            _controller.SetLifetimeModifier(value);
            _controller.SetParticlesSpeedModifier(value);
            _controller.SetEmitterRadiusModifier(value);
            _controller.SetStartSizeModifier(value);
            _controller.SetGravityModifier(value);
            _controller.SetStartRotationModifier(value);
        }

        for (var i = 0; i < _systems.Length; i++)
        {
            // The first five numbers scale from their start; gravity and rotation equal the last
            // value, 3.
            var expected = starts[i].Take(5).Select(start => start * 3f).Concat(new[] { 3f, 3f });
            Assert.Equal(expected, Numbers(_systems[i]));
        }
    }

    [Fact]
    public void SetEmitterShapeGivesEverySystemTheShapeOfTheForm()
    {
        _controller.SetEmitterShape(EmissionForm.Cone.ToParticleShape());

        Assert.All(_systems, system => Assert.Equal(ParticleSystemShapeType.Cone, system.shape.shapeType));
    }

    [Fact]
    public void EachEmissionFormMapsToTheShapeOfItsNameAndAnUndefinedOneThrows()
    {
        foreach (var form in Enum.GetValues<EmissionForm>())
            Assert.Equal(form.ToString(), form.ToParticleShape().ToString());

        // 99 names no member, so the mapping has no case for it.
        Assert.Throws<ArgumentOutOfRangeException>(() => ((EmissionForm)99).ToParticleShape());
    }

    [Fact]
    public void PlayStartsStopRewindsAndAbortClears()
    {
        _controller.SetPlaybackPlay();
        Assert.True(_controller.IsPlaying);
        Assert.All(_systems, system => Assert.True(system.isPlaying));

        foreach (var system in _systems)
        {
            // The stub does not simulate, so particles and elapsed time are set by hand to show
            // what Stop keeps and what it rewinds.
            system.Emit(4);
            system.time = 1.5f;
        }

        _controller.SetPlaybackStop();
        Assert.False(_controller.IsPlaying);
        // Stop should end playback and rewind time to 0 but keep the 4 particles. The stub's Stop
        // leaves time untouched, so the test expects the rewind from the library.
        Assert.All(_systems, system => Assert.Equal((0f, 4), (system.time, system.particleCount)));

        _controller.SetPlaybackPlay();
        _controller.SetPlaybackAbort();
        Assert.False(_controller.IsPlaying);
        // Abort, unlike Stop, should clear the particles.
        Assert.All(_systems, system => Assert.Equal(0, system.particleCount));
    }

    [Fact]
    public void TestColorSetterDrivesColourLifetimeAndSpeedEveryFrame()
    {
        var starts = _systems.Select(Numbers).ToArray();
        var tester = _root.GetComponent<TestColorSetter>();
        tester.Color = new Color(1f, 0f, 0f);
        tester.Speed = 0.5f;

        // Only the last Time counts: Sparks lifetime should end at 1 × 4 = 4 and Smoke at 2 × 4 =
        // 8. Speed 0.5 halves Sparks speed from 2 to 1 and Smoke speed from 3 to 1.5.
        foreach (var time in new[] { 2f, 4f })
        {
            tester.Time = time;
            _root.BroadcastMessage("Update");
        }

        Assert.Equal(tester.Color, _controller.GetColor());
        for (var i = 0; i < _systems.Length; i++)
        {
            Assert.Equal(starts[i][1] * 4f, _systems[i].main.startLifetime.constant);
            Assert.Equal(starts[i][2] * 0.5f, _systems[i].main.startSpeed.constant);
        }
    }

    [Fact]
    public void GizmoShowsOnlyInTheDesktopEditorAndInEditorMode()
    {
        // Single also checks that the holder's gizmo component is the only subscriber in the tree.
        var subscriber = _root.GetComponentsInChildren<ISwitchModeSubscriber>().Single();

        ProjectData.IsDesktopEditor = false;
        // Start is broadcast again after each flag change because visibility is read from the flag
        // at Start.
        _root.BroadcastMessage("Start");
        Assert.False(_gizmo.activeSelf);

        ProjectData.IsDesktopEditor = true;
        _root.BroadcastMessage("Start");
        Assert.True(_gizmo.activeSelf);

        subscriber.OnSwitchMode(GameMode.Play, GameMode.Editor);
        Assert.False(_gizmo.activeSelf);
        subscriber.OnSwitchMode(GameMode.Editor, GameMode.Play);
        Assert.True(_gizmo.activeSelf);
    }

    [Fact]
    public void ControllerWithNoColourSettersGivesBlackAndSetsNoColour()
    {
        // Built by hand so that the controller finds a system but no colour setter; only Awake is
        // broadcast.
        var root = new GameObject("NoColourSetters");
        var child = new GameObject("System");
        child.transform.SetParent(root.transform);
        var system = child.AddComponent<ParticleSystem>();
        var controller = root.AddComponent<ParticleSystemController>();
        root.BroadcastMessage("Awake");

        controller.SetColor(new Color(1f, 1f, 1f));

        Assert.Equal(Color.black, controller.GetColor());
        Assert.Equal(default(Color), system.main.startColor.colorMax);
    }

    [Fact]
    public void ColourAndPlaybackSettersWithoutAParticleSystemDoNothing()
    {
        var bare = new GameObject("NoSystem");
        var colorSetter = bare.AddComponent<OneColorSetter>();
        var playbackSetter = bare.AddComponent<PlaybackSetter>();
        // Start runs with no ParticleSystem on the object; the calls below must not throw, and the
        // colour should read as black.
        bare.BroadcastMessage("Start");

        colorSetter.SetColor(new Color(1f, 1f, 1f));
        playbackSetter.Play();
        playbackSetter.Stop();
        playbackSetter.Abort();

        Assert.Equal(Color.black, colorSetter.GetColor());
    }
}
