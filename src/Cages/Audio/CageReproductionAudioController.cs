/*
 * Plays the configured clip when the referenced cage raises OnReproductionStart. The Awake and
 * OnDestroy pairing matches the item-drop sound.
 */
using Audio.SourceControl;
using UnityEngine;

namespace Cages.Audio
{
    public class CageReproductionAudioController : AudioSourceController
    {
        [SerializeField] private CageController cageController;

        private void Awake()
        {
            cageController.OnReproductionStart += HandleReproductionStart;
        }

        private void HandleReproductionStart()
        {
            AudioSource.Play();
        }
        
        private void OnDestroy()
        {
            // Skips unsubscribing when the cage was destroyed first, which Unity's overloaded null
            // comparison detects.
            if (cageController != null)
            {
                cageController.OnReproductionStart -= HandleReproductionStart;   
            }
        }
    }
}
