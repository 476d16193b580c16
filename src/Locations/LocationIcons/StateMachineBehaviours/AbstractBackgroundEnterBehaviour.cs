using System;
using UnityEngine;

namespace Locations.LocationIcons.StateMachineBehaviours
{
    /// <summary>
    /// Base of the behaviours put on the icon background's animator states: it tells its listeners
    /// when its state is entered, as LocationIconExtensionController listens for the expanded and
    /// collapsed states.
    /// </summary>
    public abstract class AbstractBackgroundEnterBehaviour : StateMachineBehaviour
    {
        /// <summary>
        /// Starts with an empty handler so invoking it never needs a null check.
        /// </summary>
        public event Action OnEnter = () => { };

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            OnEnter.Invoke();
        }
    }
}
