/*
 * Sets the animator's "entering" float to 0 whenever the state carrying this behaviour is entered,
 * clearing the 1 or -1 that BoxOrderController writes.
 */
using UnityEngine;

namespace Orders.Box {
    public class BoxOrderInStateMachineBehaviour : StateMachineBehaviour {
        
        private static readonly int Entering = Animator.StringToHash("entering");

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            animator.SetFloat(Entering, 0);
        }
    }
}
