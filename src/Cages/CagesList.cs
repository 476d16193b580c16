/*
 * Holds six cage objects, assigned in the Inspector as a two-row grid, and lets callers loop over
 * them in grid order.
 */
using System.Collections;
using UnityEngine;

namespace Cages
{
    [System.Serializable]
    public class CagesList
    {
        public GameObject TopLeftCage => topLeftCage;
        public GameObject TopCenterCage => topCenterCage;
        public GameObject TopRightCage => topRightCage;
        public GameObject BottomLeftCage => bottomLeftCage;
        public GameObject BottomCenterCage => bottomCenterCage;
        public GameObject BottomRightCage => bottomRightCage;
        
        [SerializeField] private GameObject topLeftCage;
        [SerializeField] private GameObject topCenterCage;
        [SerializeField] private GameObject topRightCage;
        [SerializeField] private GameObject bottomLeftCage;
        [SerializeField] private GameObject bottomCenterCage;
        [SerializeField] private GameObject bottomRightCage;

        /// <summary>
        /// No interface is implemented; foreach still works because C# accepts any public
        /// GetEnumerator method. It yields the top row left to right, then the bottom row, and an
        /// unassigned slot yields null. Items come out as object, so a typed loop variable casts
        /// each one.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            yield return topLeftCage;
            yield return topCenterCage;
            yield return topRightCage;
            yield return bottomLeftCage;
            yield return bottomCenterCage;
            yield return bottomRightCage;
        }
    }
}
