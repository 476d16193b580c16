/*
 * An Animator state script that shows or hides the happy and angry react objects as its state is
 * entered and left. Each state's emotion is set in the Inspector. On first use, the script finds
 * the react objects through the BunnyControllerReferencer on the animator's GameObject and caches
 * them. Entering a state enables at most one of the two objects. Leaving it disables the object
 * the list returns for that state's emotion.
 */
using UnityEngine;

namespace Bunnies.Visuals.BodyParts.Reacts
{
    public class BunnyStateBehaviour : StateMachineBehaviour
    {
        [SerializeField] private Emotion stateReact;

        private BunnyReactsListOfGameObjects bunnyReactsReferencesHolder;
        
        /// <summary>
        /// Runs the lookup only while the cache is null, and every later enter or exit reuses the
        /// cached list.
        /// </summary>
        private void RetrieveReactsReferences(Animator animator)
        {
            if (bunnyReactsReferencesHolder == null)
                bunnyReactsReferencesHolder = animator.GetComponent<BunnyControllerReferencer>()
                    .Reference.BunnyVisualsReferencesHolder.BunnyReactsReferencesHolder;
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            RetrieveReactsReferences(animator);
            
            // Scared hides both objects, as None does. Sad and any other value only log a warning
            // and leave both objects as they were.
            switch (stateReact)
            {
                case Emotion.None:
                    bunnyReactsReferencesHolder.Happy.SetActive(false);
                    bunnyReactsReferencesHolder.Angry.SetActive(false);
                    return;
                case Emotion.Angry:
                    bunnyReactsReferencesHolder.Happy.SetActive(false);
                    bunnyReactsReferencesHolder.Angry.SetActive(true);
                    return;
                case Emotion.Happy:
                    bunnyReactsReferencesHolder.Happy.SetActive(true);
                    bunnyReactsReferencesHolder.Angry.SetActive(false);
                    return;
                case Emotion.Scared:
                    bunnyReactsReferencesHolder.Happy.SetActive(false);
                    bunnyReactsReferencesHolder.Angry.SetActive(false);
                    return;
                default:
                    Debug.LogWarning("An invalid react was given to BunnyStateBehaviour (" + stateReact + ")");
                    break;
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            RetrieveReactsReferences(animator);

            // None is skipped because it has no react object of its own to hide.
            if (stateReact != Emotion.None) bunnyReactsReferencesHolder[stateReact].SetActive(false);
        }
    }
}
