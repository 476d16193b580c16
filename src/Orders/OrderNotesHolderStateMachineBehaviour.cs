/*
 * Resets the animator's "entering" float to 0 whenever the attached state is entered, clearing any
 * 1 or -1 set by other scripts.
 */
using UnityEngine;

namespace Orders
{
    public class OrderNotesHolderStateMachineBehaviour : StateMachineBehaviour
    {
        private static readonly int Entering = Animator.StringToHash("entering");

        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetFloat(Entering, 0);
        }
    }
}
