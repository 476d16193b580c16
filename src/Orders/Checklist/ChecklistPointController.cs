/*
 * Shows one checklist entry. Its text is the requirement's checklist string with the first letter
 * upper-cased. It has a checkbox frame that can be shown or hidden, a tick that starts cleared,
 * and a blink played through the animator.
 */
using Orders.Requirements;
using TMPro;
using Tools;
using UnityEngine;

namespace Orders.Checklist {
    public class ChecklistPointController : MonoBehaviour {
        [SerializeField] private Animator animator;
        [SerializeField] private TextMeshProUGUI textBox;
        [SerializeField] private GameObject checkbox;
        [SerializeField] private GameObject checkboxTick;
        private static readonly int Blink = Animator.StringToHash("blink");

        private void Awake() {
            // Clears the tick before ChecklistController sets up the point.
            CheckBox(false);
        }

        public void StartBlink() {
            animator.SetTrigger(Blink);
        }

        public void SetOrderRequirementDisplay(IOrderRequirement orderRequirement) {
            SetText(orderRequirement.GetChecklistString().ToUpperFirstLetter());
        }

        public void DisplayCheckbox(bool toDisplay) {
            checkbox.SetActive(toDisplay);
        }

        /// <summary>
        /// Only the tick changes here. The frame is controlled separately by DisplayCheckbox, so a
        /// tick can be shown while the frame is hidden.
        /// </summary>
        public void CheckBox(bool toCheck) {
            checkboxTick.SetActive(toCheck);
        }

        private void SetText(string text) {
            textBox.text = text;
        }
    }
}
