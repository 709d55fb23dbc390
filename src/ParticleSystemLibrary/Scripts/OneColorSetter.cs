/*
 * Sets only the start color's maximum and writes the struct back, leaving the minimum untouched;
 * nothing happens when there is no ParticleSystem.
 */
using UnityEngine;

namespace ParticlesSystemLibrary
{
    public class OneColorSetter : ColorSetter
    {
        public override void SetColor(Color color)
        {
            if (ParticleSystem == null)
            {
                return;
            }

            var main = ParticleSystem.main;
            var startColor = main.startColor;
            
            startColor.colorMax = color;
            main.startColor = startColor;
        }
    }
}
