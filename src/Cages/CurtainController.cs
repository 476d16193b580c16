/*
 * Plays the curtain sequence around a reproduction. The animator float is set to 1 with the enter
 * clip, particles run for 2 seconds, and after a further 1.25-second pause the exit clip plays
 * with the float at -1. The coroutine lasts about 4.05 seconds, and CageController waits it out
 * before clearing its reproduction flag.
 */
using System.Collections;
using UnityEngine;

namespace Cages
{
    public class CurtainController : MonoBehaviour
    {
        /// <summary>
        /// The parameter hash is computed once, so each call skips hashing the name string.
        /// </summary>
        private static readonly int IsExpanding = Animator.StringToHash("expanding");
        
        [SerializeField] private Animator animator;
        [SerializeField] private ParticleSystem reproductionParticleSystem;
        [SerializeField] private AudioSource audioSource;
        [SerializeField] private AudioClip curtainEnterAudioClip;
        [SerializeField] private AudioClip curtainExitAudioClip;
        
        public IEnumerator HandleReproduction()
        {
            animator.SetFloat(IsExpanding, 1f);
            
            audioSource.clip = curtainEnterAudioClip;
            audioSource.Play();
            yield return new WaitForSeconds(0.5f);
            
            reproductionParticleSystem.Play();
            yield return new WaitForSeconds(2f);
            reproductionParticleSystem.Stop();
            
            yield return new WaitForSeconds(1.25f);
            
            audioSource.clip = curtainExitAudioClip;
            audioSource.Play();
            
            animator.SetFloat(IsExpanding, -1f);
            yield return new WaitForSeconds(0.3f);
        }
    }
}
