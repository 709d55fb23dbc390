// ReSharper disable once CheckNamespace

namespace Evvavo.Types.Fireworks_526ca583207d4f8e8d9c3a43e0fc4232
{
    /// <summary>
    /// The tests expect ToParticleShape to give the engine shape of the same name.
    /// </summary>
    public enum EmissionForm
    {
        Sphere,
        Hemisphere,
        Cone,
        Box,
        Rectangle,
        Circle
    }
}
