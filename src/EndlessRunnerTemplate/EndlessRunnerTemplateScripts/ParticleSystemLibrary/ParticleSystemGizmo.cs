/*
 * Shows the gizmo object at start only in the desktop editor, then on each mode switch only when
 * the new mode is Editor.
 */
using UnityEngine;
using Evvavo.Public;
using Evvavo;

namespace ParticlesSystemLibrary
{
    public class ParticleSystemGizmo : MonoBehaviour, ISwitchModeSubscriber
    {
        [SerializeField]
        protected GameObject gizmo;

        protected virtual void Start() => gizmo.SetActive(ProjectData.IsDesktopEditor);

        public virtual void OnSwitchMode(GameMode newMode, GameMode oldMode) => 
            gizmo.SetActive(newMode == GameMode.Editor);
    }
}
