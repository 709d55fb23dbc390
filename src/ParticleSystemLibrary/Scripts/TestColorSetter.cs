/*
 * Pushes its inspector color, lifetime multiplier and speed multiplier to the assigned controller
 * every frame, so edits take effect on the next frame.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class TestColorSetter : MonoBehaviour
    {
        public Color Color;
        public ParticleSystemController Controller;
        public float Time;
        public float Speed;
        
        void Update()
        {
            Controller.SetColor(Color);
            Controller.SetLifetimeModifier(Time);
            Controller.SetParticlesSpeedModifier(Speed);
        }
    }
}
