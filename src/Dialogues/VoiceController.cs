/*
 * Plays one voice clip at a time on the attached AudioSource, stopping whatever was already
 * playing.
 */
using UnityEngine;

namespace Dialogues
{
    [RequireComponent( typeof(AudioSource) )]
    public class VoiceController : MonoBehaviour
    {
        AudioSource audioSource;

        void Awake()
        {
            audioSource = GetComponent<AudioSource>();
        }

        public void PlayVoiceLine( AudioClip voiceLine )
        {
            // Stopping before the null check means a missing clip still silences the previous
            // line.
            audioSource.Stop();
            if( voiceLine )
            {
                audioSource.clip = voiceLine;
                audioSource.Play();
            }else
            {
                Debug.LogWarning( "Missing voice line" );
            }
        }
    }
}
