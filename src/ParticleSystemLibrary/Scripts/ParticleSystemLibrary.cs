/*
 * Holds an extension that maps EmissionForm values onto Unity's ParticleSystemShapeType, a setter
 * that scales emission rate, and the abstract base for color setters. The color base finds its
 * ParticleSystem lazily and reads the color from the start color's maximum, which OneColorSetter,
 * TwoColorSetter and the controller's delta logic all depend on.
 */
using System;
using UnityEngine;

// ReSharper disable once CheckNamespace

namespace Evvavo.Types.Fireworks_526ca583207d4f8e8d9c3a43e0fc4232
{
    public static class EmissionFormExtensions
    {
        /// <summary>
        /// Each of the six forms maps to the Unity shape of the same name; any other value, such as
        /// an undefined cast integer, throws ArgumentOutOfRangeException.
        /// </summary>
        public static ParticleSystemShapeType ToParticleShape(this EmissionForm form)
        {
            switch (form)
            {
                case EmissionForm.Sphere:
                    return ParticleSystemShapeType.Sphere;
                case EmissionForm.Hemisphere:
                    return ParticleSystemShapeType.Hemisphere;
                case EmissionForm.Cone:
                    return ParticleSystemShapeType.Cone;
                case EmissionForm.Box:
                    return ParticleSystemShapeType.Box;
                case EmissionForm.Rectangle:
                    return ParticleSystemShapeType.Rectangle;
                case EmissionForm.Circle:
                    return ParticleSystemShapeType.Circle;
                default:
                    throw new ArgumentOutOfRangeException(nameof(form), form, null);
            }
        }
    }
}

namespace ParticlesSystemLibrary
{
    public class EmissionRateSetter : NumberParameterSetter
    {
        public override void SetModifier(float value)
        {
            var emissionModule = ParticleSystem.emission;
            // The ParticleSystem access above has already set defaultValue, so this scales the
            // captured rate: a base of 10 with value 0.5 gives 5 per second.
            emissionModule.rateOverTime = defaultValue * value;
        }

        protected override float GetDefaultValue()
        {
           return ParticleSystem.emission.rateOverTime.constant;
        }
    }

    public abstract class ColorSetter : MonoBehaviour
    {
        private ParticleSystem _particleSystem;

        public ParticleSystem ParticleSystem => GetParticleSystem();

        private ParticleSystem GetParticleSystem()
        {
            if (!_particleSystem)
                _particleSystem = GetComponent<ParticleSystem>();
            return _particleSystem;
        }

        public abstract void SetColor(Color color);

        public Color GetColor()
        {
            return ParticleSystem
                ? ParticleSystem.main.startColor.colorMax
                : Color.black;
        }
    }
}
