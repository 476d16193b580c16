/*
 * Drives the particle system on this object from the brush events: OnBrushStart plays it,
 * OnBrushEnd stops it, and both subscriptions are removed on destroy.
 */
using UnityEngine;

namespace Inventory.Items.Brush
{
    [RequireComponent(typeof(ParticleSystem))]
    public class BrushParticlesController : MonoBehaviour
    {
        [SerializeField] private BrushController brushController;
        
        private ParticleSystem brushParticleSystem;

        private void Awake()
        {
            brushParticleSystem = GetComponent<ParticleSystem>();

            brushController.OnBrushStart += HandleBrushStart;
            brushController.OnBrushEnd += HandleBrushStop;
        }

        private void HandleBrushStart()
        {
            brushParticleSystem.Play();
        }

        private void HandleBrushStop()
        {
            // Stop halts emission by default, so particles already emitted finish their lifetime
            // instead of vanishing.
            brushParticleSystem.Stop();
        }

        private void OnDestroy()
        {
            if (brushController != null)
            {
                brushController.OnBrushStart -= HandleBrushStart;
                brushController.OnBrushEnd -= HandleBrushStop;
            }
        }
    }
}
