/*
 * Scales the shape radius against the radius captured on first access: a base radius of 2 with
 * value 1.5 gives 3.
 */
namespace ParticlesSystemLibrary
{
    public class EmitterRadiusSetter : NumberParameterSetter
    {
        public override void SetModifier(float value)
        {
            var shapeModule = ParticleSystem.shape;
            shapeModule.radius = defaultValue * value;
        }

        protected override float GetDefaultValue()
        {
            return ParticleSystem.shape.radius;
        }
    }
}
