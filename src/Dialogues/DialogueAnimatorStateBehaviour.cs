/*
 * Resets the animator's "entering" float parameter to zero each time an animator state carrying
 * this behaviour is entered.
 */
using UnityEngine;

namespace Dialogues
{
   public class DialogueAnimatorStateBehaviour : StateMachineBehaviour
   {
      private static readonly int Entering = Animator.StringToHash("entering");

      public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
      {
         animator.SetFloat(Entering, 0);
      }
   }
}
