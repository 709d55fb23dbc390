/*
 * Scales start speed against the constant speed captured on first access; a base of 4 with value
 * 0.5 gives 2, and value 1 restores it.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class ParticleSpeedSetter : NumberParameterSetter
    {
        public override void SetModifier(float value)
        {
            var mainModule = ParticleSystem.main;
            mainModule.startSpeed = value * defaultValue;
        }
        
        protected override float GetDefaultValue()
        {
            return ParticleSystem.main.startSpeed.constant;
        }
    }
}
