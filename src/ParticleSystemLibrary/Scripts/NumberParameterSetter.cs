/*
 * Base for numeric particle setters: the first access to ParticleSystem caches the component and
 * records its baseline via GetDefaultValue, so scaling subclasses multiply against that one
 * snapshot, not the current value.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public abstract class NumberParameterSetter : MonoBehaviour
    {
        protected float defaultValue;
        private ParticleSystem _particleSystem;
        public ParticleSystem ParticleSystem => GetParticleSystem();
        
        private ParticleSystem GetParticleSystem()
        {
            if (!_particleSystem)
            {
                _particleSystem = GetComponent<ParticleSystem>();
                defaultValue = GetDefaultValue();
            }

            return _particleSystem;
        }

        protected abstract float GetDefaultValue();

        public abstract void SetModifier(float value);
    }
}
