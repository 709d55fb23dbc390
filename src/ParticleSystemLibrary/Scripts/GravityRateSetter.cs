/*
 * Sets the particle system's gravity modifier to the given value directly; unlike the scaling
 * setters, it never uses the captured default.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class GravityRateSetter : NumberParameterSetter
    {
        public override void SetModifier(float value)
        {
            var mainModule = ParticleSystem.main;
            mainModule.gravityModifier = value;
        }

        protected override float GetDefaultValue()
        {
            return ParticleSystem.main.gravityModifier.constant;
        }
    }
}
