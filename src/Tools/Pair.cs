using System;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// A left and a right value set in the inspector.
    /// </summary>
    [Serializable]
    public class Pair<T>
    {
        [SerializeField]
        private T left;
        [SerializeField]
        private T right;

        public T Left => left;
        public T Right => right;
    }
}
