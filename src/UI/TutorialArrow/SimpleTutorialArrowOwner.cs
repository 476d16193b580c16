/*
 * Implements ITutorialArrowOwner by switching one arrow GameObject on or off.
 */
using UnityEngine;

namespace UI.TutorialArrow
{
    public class SimpleTutorialArrowOwner : MonoBehaviour, ITutorialArrowOwner
    {
        #region Private fields

        [SerializeField]
        private GameObject tutorialArrow;

        #endregion Private fields

        #region Public methods

        public void ShowArrow()
        {
            // Showing and hiding only toggle the object's active state; nothing else about the
            // arrow changes.
            tutorialArrow.SetActive(true);
        }

        public void HideArrow()
        {
            tutorialArrow.SetActive(false);
        }

        #endregion Public methods
    }
}
