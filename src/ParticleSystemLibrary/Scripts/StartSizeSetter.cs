/*
 * Scales start size against the constant size captured on first access, so value 1 restores it and
 * 2 doubles it.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class StartSizeSetter : NumberParameterSetter
    {
        public override void SetModifier(float value)
        {
            var mainModule = ParticleSystem.main;
            mainModule.startSize = defaultValue * value;
        }
        
        protected override float GetDefaultValue()
        {
            return ParticleSystem.main.startSize.constant;
        }
    }
}
