using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bunnies.Visuals.BodyParts.Reacts
{
    /// <summary>
    /// One value of type T per emotion that has a react icon, Happy and Angry, reachable by named
    /// property, by Emotion index, or by enumeration.
    /// </summary>
    [Serializable]
    public class BunnyReactsList<T>
    {
        [SerializeField] protected T happy;
        [SerializeField] protected T angry;

        public T Happy => happy;
        public T Angry => angry;

        /// <summary>
        /// Emotions without an icon log a warning and give default(T).
        /// </summary>
        public T this[Emotion emotion]
        {
            get
            {
                switch (emotion)
                {
                    case Emotion.Happy: return happy;
                    case Emotion.Angry: return angry;
                    default:
                        Debug.LogWarning($"A attempt to get a react was made with an invalid enum ({emotion})");
                        return default;
                }
            }
        }

        /// <summary>
        /// Always yields Happy then Angry, nulls included.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            yield return Happy;
            yield return Angry;
        }
    }
}
