// Stand-in for the Unity engine: only the members this library calls, plus what lets the example
// and the tests play the engine's part (build objects, broadcast Awake, Start and Update).

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only a null reference is false here; Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal GameObject gameObject;

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public string name { get; }
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// This stub only sets the flag; Unity also calls OnEnable or OnDisable on the object's
        /// components.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls Awake when a component is
            // added to an active object, so callers broadcast it.
            var component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            SelfAndChildren(includeInactive).SelectMany(o => o._components.OfType<T>()).ToArray();

        public void BroadcastMessage(string methodName)
        {
            foreach (var component in SelfAndChildren(false).SelectMany(o => o._components))
            {
                // A type without the method is skipped silently, whereas Unity by default logs an
                // error when no component receives the message.
                component.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(component, null);
            }
        }

        private IEnumerable<GameObject> SelfAndChildren(bool includeInactive)
        {
            if (!includeInactive && !activeSelf)
                return Enumerable.Empty<GameObject>();
            return new[] { this }.Concat(
                transform.children.SelectMany(c => c.gameObject.SelfAndChildren(includeInactive)));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0f, 0f, 0f);

        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);

        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    /// <summary>
    /// Unity's enum has more members and other numeric values; only these names match it.
    /// </summary>
    public enum ParticleSystemShapeType
    {
        Sphere,
        Hemisphere,
        Cone,
        Box,
        Circle,
        Rectangle
    }

    public enum ParticleSystemGradientMode
    {
        Color,
        TwoColors
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear,
        StopEmitting
    }

    public sealed class ParticleSystem : Component
    {
        private MinMaxGradient _startColor;
        private MinMaxCurve _startLifetime, _startSpeed, _startSize, _startRotation, _gravityModifier, _rateOverTime;
        private ParticleSystemShapeType _shapeType;
        private float _radius;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public int particleCount { get; private set; }

        /// <summary>
        /// This stub only counts particles: nothing is simulated, and time never advances on its
        /// own.
        /// </summary>
        public void Emit(int count) => particleCount += count;

        public void Play(bool withChildren)
        {
            foreach (var system in Systems(withChildren))
                system.isPlaying = true;
        }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var system in Systems(withChildren))
            {
                system.isPlaying = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
                    system.particleCount = 0;
            }
        }

        private ParticleSystem[] Systems(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float value) => new MinMaxCurve { constant = value };
        }

        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color colorMin, colorMax;
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system) => _system = system;

            public MinMaxGradient startColor { get => _system._startColor; set => _system._startColor = value; }
            public MinMaxCurve startLifetime { get => _system._startLifetime; set => _system._startLifetime = value; }
            public MinMaxCurve startSpeed { get => _system._startSpeed; set => _system._startSpeed = value; }
            public MinMaxCurve startSize { get => _system._startSize; set => _system._startSize = value; }
            public MinMaxCurve startRotation { get => _system._startRotation; set => _system._startRotation = value; }
            public MinMaxCurve gravityModifier { get => _system._gravityModifier; set => _system._gravityModifier = value; }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system) => _system = system;

            public MinMaxCurve rateOverTime { get => _system._rateOverTime; set => _system._rateOverTime = value; }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem _system;

            internal ShapeModule(ParticleSystem system) => _system = system;

            public ParticleSystemShapeType shapeType { get => _system._shapeType; set => _system._shapeType = value; }
            public float radius { get => _system._radius; set => _system._radius = value; }
        }
    }
}
