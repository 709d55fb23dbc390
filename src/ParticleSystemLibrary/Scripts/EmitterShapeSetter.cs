/*
 * Sets the emission shape type on this object's ParticleSystem, which is looked up lazily and
 * cached; unlike the numeric setters it keeps no baseline and applies the shape as given.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class EmitterShapeSetter : MonoBehaviour
    {
        private ParticleSystem _particleSystem;
        public ParticleSystem ParticleSystem => GetParticleSystem();
        
        private ParticleSystem GetParticleSystem()
        {
            if (!_particleSystem)
                _particleSystem = GetComponent<ParticleSystem>();
            return _particleSystem;
        }
        
        public void SetShape(ParticleSystemShapeType value)
        {
            var shapeModule = ParticleSystem.shape;
            shapeModule.shapeType = value;
        }
    }
}
