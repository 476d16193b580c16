using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Lets another object (a collider's, for instance) reach a behaviour placed elsewhere in the
    /// prefab.
    /// </summary>
    public abstract class MonoBehaviourReferencer<T> : MonoBehaviour where T : MonoBehaviour
    {
        [SerializeField]
        private T reference;

        public T Reference => reference;
    }
}
