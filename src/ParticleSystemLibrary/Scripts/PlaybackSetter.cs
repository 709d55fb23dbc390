/*
 * Wraps play, stop and abort for the ParticleSystem on this object, which is found in Start; calls
 * made before Start has run, or when there is no ParticleSystem, do nothing.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class PlaybackSetter : MonoBehaviour
    {
        private ParticleSystem particleSystem;
        
        void Start()
        {
            particleSystem = GetComponent<ParticleSystem>();
        }
        
        public void Play()
        {
            if (particleSystem == null)
            {
                return;
            }

            particleSystem.Play(true);
        }

        public void Stop()
        {
            if (particleSystem == null)
            {
                return;
            }
            
            // StopEmitting lets live particles finish, and true includes child systems; Abort's
            // StopEmittingAndClear removes the particles at once.
            particleSystem.Stop(true, ParticleSystemStopBehavior.StopEmitting);
            particleSystem.time = 0f;
        }
        
        public void Abort()
        {
            if (particleSystem == null)
            {
                return;
            }

            particleSystem.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        }
    }
}
