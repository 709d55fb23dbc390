/*
 * Assigns start rotation directly from the value rather than scaling a default, so GetDefaultValue
 * returns zero and SetModifier never reads it.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class StartRotationSetter : NumberParameterSetter
    {
        public override void SetModifier(float value)
        {
            var mainModule = ParticleSystem.main;
            mainModule.startRotation = value;
        }

        protected override float GetDefaultValue()
        {
            return 0f;
        }
    }
}
