/*
 * Shows or hides a bunny's tutorial arrow object through the tutorial-arrow owner interface, and
 * logs each change to the Unity console.
 */
using UI;
using UI.TutorialArrow;
using UnityEngine;

namespace Bunnies
{
    public class BunnyArrowController : MonoBehaviour, ITutorialArrowOwner
    {
        [SerializeField] private GameObject arrow;

        public void ShowArrow()
        {
            arrow.SetActive(true);
            
            Debug.Log("arrow active");
        }

        public void HideArrow()
        {
            arrow.SetActive(false);
            
            Debug.Log("arrow inactive");
        }
    }
}
