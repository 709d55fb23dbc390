/*
 * Builds in code the object tree that a saved effect prefab would give: a root holding the
 * controller and a test colour driver, two particle-system children that each get a full set of
 * setters, and a holder child whose gizmo component gets its private target by reflection. No
 * Awake or Start runs here, so callers broadcast them afterwards, as the example and the tests do.
 */
using System.Reflection;
using ParticlesSystemLibrary;
using UnityEngine;

// Builds one effect as the engine builds it from a saved prefab.
public static class EffectPrefab
{
    public static (GameObject root, GameObject gizmo) Build()
    {
        var root = new GameObject("Effect");
        var controller = root.AddComponent<ParticleSystemController>();
        // Children are added in this order, so GetComponentsInChildren yields Sparks before Smoke,
        // and the tests index them as 0 and 1. With start 1, Sparks gets lifetime 1, speed 2, size
        // 0.25, rate 10 and radius 1.5.
        AddSystem<OneColorSetter>(root, "Sparks", new Color(1f, 0.5f, 0f), new Color(1f, 0.5f, 0f), 1f);
        AddSystem<TwoColorSetter>(root, "Smoke", new Color(0.5f, 0.5f, 0.5f, 0.5f), new Color(0.75f, 0.75f, 0.75f), 2f);
        root.AddComponent<TestColorSetter>().Controller = controller;

        var holder = AddChild(root, "GizmoHolder");
        var gizmo = AddChild(holder, "Gizmo");
        // This fills the field a prefab would fill from saved data; if the field is renamed,
        // GetField returns null and SetValue throws.
        typeof(ParticleSystemGizmo).GetField("gizmo", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(holder.AddComponent<ParticleSystemGizmo>(), gizmo);
        return (root, gizmo);
    }

    private static GameObject AddChild(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    private static void AddSystem<TColorSetter>(GameObject root, string name, Color colorMin, Color colorMax, float start)
        where TColorSetter : ColorSetter, new()
    {
        var child = AddChild(root, name);
        var system = child.AddComponent<ParticleSystem>();
        var main = system.main;
        var mode = typeof(TColorSetter) == typeof(TwoColorSetter) ? ParticleSystemGradientMode.TwoColors : ParticleSystemGradientMode.Color;
        main.startColor = new ParticleSystem.MinMaxGradient { mode = mode, colorMin = colorMin, colorMax = colorMax };
        main.startLifetime = start;
        main.startSpeed = start + 1f;
        main.startSize = start / 4f;
        main.gravityModifier = 0.5f;
        var emission = system.emission;
        emission.rateOverTime = start * 10f;
        var shape = system.shape;
        shape.radius = start + 0.5f;

        child.AddComponent<TColorSetter>();
        child.AddComponent<EmissionRateSetter>();
        child.AddComponent<LifetimeSetter>();
        child.AddComponent<ParticleSpeedSetter>();
        child.AddComponent<EmitterRadiusSetter>();
        child.AddComponent<StartSizeSetter>();
        child.AddComponent<GravityRateSetter>();
        child.AddComponent<StartRotationSetter>();
        child.AddComponent<EmitterShapeSetter>();
        child.AddComponent<PlaybackSetter>();
    }
}
