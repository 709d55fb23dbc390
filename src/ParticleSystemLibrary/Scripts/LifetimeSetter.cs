/*
 * Scales start lifetime against the constant lifetime captured on first access: a base of 2
 * seconds with value 1.5 gives 3.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class LifetimeSetter : NumberParameterSetter
    {
        public override void SetModifier(float value)
        {
            var mainModule = ParticleSystem.main;
            mainModule.startLifetime = value * defaultValue;
        }
        
        protected override float GetDefaultValue()
        {
            return ParticleSystem.main.startLifetime.constant;
        }
    }
}
