using UnityEngine;

namespace Audio.SourceControl
{
    /// <summary>
    /// Component that adds an easier access to an attached audio source component
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public abstract class AudioSourceController : MonoBehaviour
    {
        /// <summary>
        /// Set in the inspector. It is not fetched automatically, despite RequireComponent.
        /// </summary>
        [SerializeField] private AudioSource audioSource;

        protected AudioSource AudioSource => audioSource;
    }
}
