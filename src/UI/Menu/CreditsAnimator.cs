/*
 * Makes the credits head images rotate one after another. Awake collects the Animator on the
 * object named HeadImage found under each direct child of the lines parent. Start then launches a
 * loop that fires each animator's rotation trigger in list order, 0.7 seconds apart, and starts
 * over.
 */
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Menu
{
    public class CreditsAnimator : MonoBehaviour
    {
        #region Private fields

        [SerializeField]
        private Transform linesParentTransform;

        private List<Animator> headAnimators;

        private const string HeadAnimatorOwnerCommonName = "HeadImage";
        private static readonly int StartRotation = Animator.StringToHash("startRotation");

        #endregion Private fields

        #region MonoBehaviour methods

        private void Awake()
        {
            headAnimators = new List<Animator>();

            foreach(Transform lineSection in linesParentTransform)
            {
                // A line section without such an object, or without an Animator on it, is skipped.
                Transform headAnimatorOwner = lineSection.RecursiveFind(HeadAnimatorOwnerCommonName);

                if(headAnimatorOwner != null &&
                   headAnimatorOwner.TryGetComponent(out Animator headAnimator))
                {
                    headAnimators.Add(headAnimator);
                }
            }
        }

        private void Start()
        {
            StartCoroutine(AnimationShifter());
        }

        #endregion MonoBehaviour methods

        #region Private methods

        private IEnumerator AnimationShifter()
        {
            // With no heads the coroutine ends at once; otherwise the endless loop would spin over
            // an empty list without ever yielding.
            if(headAnimators.Count > 0)
            {
                while(true)
                {
                    foreach(Animator headAnimator in headAnimators)
                    {
                        headAnimator.SetTrigger(StartRotation);
                        // With three heads, each one is retriggered every 2.1 seconds.
                        yield return new WaitForSeconds(0.7f);
                    }
                }
            }
        }

        #endregion Private methods
    }
}
