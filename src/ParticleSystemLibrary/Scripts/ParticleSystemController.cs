/*
 * Fans settings out to every particle-system setter component under this object. Each public
 * property lazily gathers the setters of one kind from the hierarchy and caches the array, and
 * each Set method loops over that array and forwards the same value. Color works differently: when
 * the color setters are first gathered, each one's offset from the first setter's color is
 * recorded, so SetColor moves the whole group together while keeping their relative tints. The
 * child ParticleSystems collected in Awake are used only to answer IsPlaying.
 */
using System.Linq;
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class ParticleSystemController : MonoBehaviour
    {
        /// <summary>
        /// Cached lookups; a null or empty array counts as not yet gathered, so an empty result is
        /// searched for again on the next access.
        /// </summary>
        private ColorSetter[] _colorSetters;
        private EmissionRateSetter[] _emissionRateSetters;
        private LifetimeSetter[] _lifetimeSetters;
        private ParticleSpeedSetter[] _particlesSpeedSetters;
        private EmitterRadiusSetter[] _emitterRadiusSetters;
        private StartSizeSetter[] _startSizeSetters;
        private EmitterShapeSetter[] _emitterShapeSetters;
        private GravityRateSetter[] _gravityRateSetters;
        private PlaybackSetter[] _playbackSetters;
        private StartRotationSetter[] _startRotationSetters;
        /// <summary>
        /// Per-setter color offset from the first color setter, index-aligned with _colorSetters;
        /// it stays null until GetStartDeltas runs on a non-empty set.
        /// </summary>
        private Color[] _deltas = null;
        /// <summary>
        /// Filled in Awake by GetComponentsInChildren without the inactive flag, so it holds this
        /// object's own system and those on active children only.
        /// </summary>
        private ParticleSystem[] _particleSystems = null;
        /// <summary>
        /// Each property is a lazy getter rather than a plain field, so reading it may search the
        /// hierarchy and, for colors, snapshot the deltas.
        /// </summary>
        public ColorSetter[] ColorSetters => GetColorSetters();
        
        public EmissionRateSetter[] EmissionRateSetters => GetEmissionRateSetters();
        
        public LifetimeSetter[] LifetimeSetters => GetLifeTimeSetters();
        
        public ParticleSpeedSetter[] ParticleSpeedSetters => GetParticleSpeedSetters();
        
        public EmitterRadiusSetter[] EmitterRadiusSetters => GetEmitterRadiusSetters();
        
        public StartSizeSetter[] StartSizeSetters => GetStartSizeSetters();
        
        public EmitterShapeSetter[] EmitterShapeSetters => GetEmitterShapeSetters();
        
        public GravityRateSetter[] GravityRateSetters => GetGravityRateSetters();
        
        public PlaybackSetter[] PlaybackSetters => GetPlaybackSetters();
        
        public StartRotationSetter[] StartRotationSetters => GetStartRotationSetters();

        /// <summary>
        /// True when at least one system gathered in Awake is playing; false before Awake has run
        /// or when none was found.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                if (_particleSystems != null && _particleSystems.Length > 0)
                {
                    return _particleSystems.Any(a => a.isPlaying);
                }
                
                return false;
            }
        }
        
        private void Awake()
        {
            _particleSystems = GetComponentsInChildren<ParticleSystem>();
        }

        /// <summary>
        /// Records each setter's start color minus the first setter's, so the first entry is always
        /// zero; for example, a first color of (1,0,0,1) and a second of (1,0.5,0,1) give deltas of
        /// zero and (0,0.5,0,0). It is called from GetColorSetters right after the array is filled,
        /// so ColorSetters here returns the cached array without re-entering.
        /// </summary>
        private void GetStartDeltas()
        {
            if (_colorSetters == null || _colorSetters.Length == 0)
            {
                return;
            }
            
            _deltas = new Color[ColorSetters.Length];
            
            for (var i = 0; i < ColorSetters.Length; i++)
            {
                var setter = ColorSetters[i];
                _deltas[i] = setter.GetColor() - ColorSetters[0].GetColor();
            }
        }
        
        /// <summary>
        /// Reading ColorSetters first triggers the lazy gather and the delta snapshot, so _deltas
        /// is filled before the loop reads it. Each setter gets the color plus its offset: with the
        /// deltas above, SetColor of (0,0,1,1) gives (0,0,1,1) and (0,0.5,1,1). Offsets come from
        /// the colors seen at first gather, not the current ones, and Color arithmetic is not
        /// clamped.
        /// </summary>
        public void SetColor(Color color)
        {
            if (ColorSetters == null || ColorSetters.Length == 0)
            {
                return;
            }
            
            for (var i = 0; i < ColorSetters.Length; i++)
            {
                var setter = ColorSetters[i];
                var delta = _deltas[i];
                setter.SetColor(color + delta);
            }
        }

        /// <summary>
        /// Reports the first setter's color as the group color, or black when there are no setters;
        /// for OneColorSetter and TwoColorSetter this equals the color last passed to SetColor,
        /// because both store it in colorMax and the first delta is zero.
        /// </summary>
        public Color GetColor()
        {
            return (ColorSetters == null || ColorSetters.Length == 0)
                ? Color.black
                : ColorSetters[0].GetColor();
        }
        
        /// <summary>
        /// Each modifier method forwards the value unchanged to every gathered setter, and an empty
        /// array makes it a no-op; whether the value scales a captured default or is assigned
        /// directly is decided by each setter.
        /// </summary>
        public void SetEmissionRateModifier(float value)
        {
            for (var i = 0; i < EmissionRateSetters.Length; i++)
            {
                EmissionRateSetters[i].SetModifier(value);
            }
        }
        
        public void SetLifetimeModifier(float value)
        {
            for (int i = 0; i < LifetimeSetters.Length; i++)
            {
                LifetimeSetters[i].SetModifier(value);
            }
        }
        
        public void SetParticlesSpeedModifier(float value)
        {
            for (int i = 0; i < ParticleSpeedSetters.Length; i++)
            {
                ParticleSpeedSetters[i].SetModifier(value);
            }
        }
        
        public void SetEmitterRadiusModifier(float value)
        {
            for (var i = 0; i < EmitterRadiusSetters.Length; i++)
            {
                EmitterRadiusSetters[i].SetModifier(value);
            }
        }
        
        /// <summary>
        /// A ParticleSystemShapeType value here can come from EmissionForm.ToParticleShape.
        /// </summary>
        public void SetEmitterShape(ParticleSystemShapeType value)
        {
            for (var i = 0; i < EmitterShapeSetters.Length; i++)
            {
                EmitterShapeSetters[i].SetShape(value);
            }
        }
        
        public void SetStartSizeModifier(float value)
        {
            for (var i = 0; i < StartSizeSetters.Length; i++)
            {
                StartSizeSetters[i].SetModifier(value);
            }
        }
        
        public void SetGravityModifier(float value)
        {
            for (var i = 0; i < GravityRateSetters.Length; i++)
            {
                GravityRateSetters[i].SetModifier(value);
            }
        }
        
        public void SetStartRotationModifier(float value)
        {
            for (var i = 0; i < StartRotationSetters.Length; i++)
            {
                StartRotationSetters[i].SetModifier(value);
            }
        }

        /// <summary>
        /// Play starts each system together with its children, Stop halts emission and rewinds time
        /// while letting live particles finish, and Abort also clears them.
        /// </summary>
        public void SetPlaybackPlay()
        {
            for (var i = 0; i < PlaybackSetters.Length; i++)
            {
                PlaybackSetters[i].Play();
            }
        }
        
        public void SetPlaybackStop()
        {
            for (var i = 0; i < PlaybackSetters.Length; i++)
            {
                PlaybackSetters[i].Stop();
            }
        }
        
        public void SetPlaybackAbort()
        {
            for (var i = 0; i < PlaybackSetters.Length; i++)
            {
                PlaybackSetters[i].Abort();
            }
        }

        /// <summary>
        /// The Get*Setters methods share one pattern: they search the hierarchy, inactive objects
        /// included, only while the cache is null or empty.
        /// </summary>
        private ParticleSpeedSetter[] GetParticleSpeedSetters()
        {
            if (_particlesSpeedSetters == null || _particlesSpeedSetters.Length == 0)
            {
                _particlesSpeedSetters = GetComponentsInChildren<ParticleSpeedSetter>(true);
            }

            return _particlesSpeedSetters;
        }

        private LifetimeSetter[] GetLifeTimeSetters()
        {
            if (_lifetimeSetters == null || _lifetimeSetters.Length == 0)
            {
                _lifetimeSetters = GetComponentsInChildren<LifetimeSetter>(true);
            }

            return _lifetimeSetters;
        }

        private EmitterRadiusSetter[] GetEmitterRadiusSetters()
        {
            if (_emitterRadiusSetters == null || _emitterRadiusSetters.Length == 0)
            {
                // Unlike the other lookups this one omits true, so radius setters on inactive
                // objects are not found.
                _emitterRadiusSetters = GetComponentsInChildren<EmitterRadiusSetter>();
            }

            return _emitterRadiusSetters;
        }
        
        private EmissionRateSetter[] GetEmissionRateSetters()
        {
            if (_emissionRateSetters == null || _emissionRateSetters.Length == 0)
            {
                _emissionRateSetters = GetComponentsInChildren<EmissionRateSetter>(true);
            }

            return _emissionRateSetters;
        }
        
        private StartSizeSetter[] GetStartSizeSetters()
        {
            if (_startSizeSetters == null || _startSizeSetters.Length == 0)
            {
                _startSizeSetters = GetComponentsInChildren<StartSizeSetter>(true);
            }
            
            return _startSizeSetters;
        }
        
        private EmitterShapeSetter[] GetEmitterShapeSetters()
        {
            if (_emitterShapeSetters == null || _emitterShapeSetters.Length == 0)
            {
                _emitterShapeSetters = GetComponentsInChildren<EmitterShapeSetter>(true);
            }
            
            return _emitterShapeSetters;
        }
        
        private StartRotationSetter[] GetStartRotationSetters()
        {
            if (_startRotationSetters == null || _startRotationSetters.Length == 0)
            {
                _startRotationSetters = GetComponentsInChildren<StartRotationSetter>(true);
            }
            
            return _startRotationSetters;
        }
        
        private GravityRateSetter[] GetGravityRateSetters()
        {
            if (_gravityRateSetters == null || _gravityRateSetters.Length == 0)
            {
                _gravityRateSetters = GetComponentsInChildren<GravityRateSetter>(true);
            }
            
            return _gravityRateSetters;
        }

        private PlaybackSetter[] GetPlaybackSetters()
        {
            if (_playbackSetters == null || _playbackSetters.Length == 0)
            {
                _playbackSetters = GetComponentsInChildren<PlaybackSetter>(true);
            }

            return _playbackSetters;
        }

        /// <summary>
        /// The only path that fills _colorSetters; it recomputes the deltas each time it gathers
        /// again, so _deltas stays index-aligned with the array.
        /// </summary>
        private ColorSetter[] GetColorSetters()
        {
            if (_colorSetters == null || _colorSetters.Length == 0)
            {
                _colorSetters = GetComponentsInChildren<ColorSetter>(true);
                GetStartDeltas();
            }

            return _colorSetters;
        }
    }
}
