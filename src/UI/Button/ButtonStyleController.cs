/*
 * Base for components that style a button, exposing the inspector-assigned ButtonController to
 * subclasses.
 */
using UnityEngine;

namespace UI.Button {
    [RequireComponent(typeof(ButtonController))]
    public abstract class ButtonStyleController : MonoBehaviour {
        [SerializeField] private ButtonController button;

        protected ButtonController Button => button;
    }
}
