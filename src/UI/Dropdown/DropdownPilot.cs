/*
 * Base for components that drive a DropdownParent: subclasses build its options in Refresh, and
 * the wrappers here switch the canvas raycaster and pass disabling through to the parent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Dropdown {
    public abstract class DropdownPilot : MonoBehaviour {
        [SerializeField] private DropdownParent dropdownParent;
        [SerializeField] private GraphicRaycaster graphicRaycaster;

        public abstract void Refresh();
        
        public DropdownParent DropdownParent => dropdownParent;
        protected GraphicRaycaster GraphicRaycaster => graphicRaycaster;

        /// <summary>
        /// Turning the raycaster off stops graphics on this canvas from receiving pointer hits.
        /// </summary>
        public void ToggleGraphicRaycaster(bool toggle)
        {
            graphicRaycaster.enabled = toggle;
        }
        
        public void Disable(bool toDisable)
        {
            dropdownParent.Disable(toDisable);
        }
    }
}
