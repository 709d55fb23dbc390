/*
 * Keeps a two-color start range moving together: Awake records min minus max, and SetColor sets
 * max to the color and min to the color plus that offset; for example, max (1,0.5,0.5,1) and min
 * (0.2,0.2,0.2,1), then new (0.9,0.9,0.9,1), give min (0.1,0.6,0.6,1).
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class TwoColorSetter : ColorSetter
    {
        private Color _delta;
        
        private void Awake()
        {
            var main = ParticleSystem.main;
            _delta = main.startColor.colorMin - main.startColor.colorMax;
        }

        public override void SetColor(Color color)
        {
            if (!ParticleSystem)
            {
                return;
            }
            
            var main = ParticleSystem.main;
            var startColor = main.startColor;

            startColor.colorMin = color + _delta;
            startColor.colorMax = color;
            main.startColor = startColor;
        }
    }
}
