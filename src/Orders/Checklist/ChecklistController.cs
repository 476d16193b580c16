/*
 * Builds the order checklist UI. SetChecklistPoints clears the holder, creates one point per
 * requirement with a line between neighbouring points, and maps each requirement to its point.
 * When the box rejects a bunny, the points of unmet requirements blink. SetCheckboxes ticks or
 * clears points from a check result.
 */
using System.Collections.Generic;
using Managers;
using Orders.Requirements;
using UI.TutorialArrow;
using UnityEngine;

namespace Orders.Checklist {
    public class ChecklistController : MonoBehaviour, ITutorialArrowOwner {
        [SerializeField] private Transform checklistPointsHolder;
        /// <summary>
        /// Keyed by the requirement objects of the current order, so lookups match only those
        /// objects. Replaced on each SetChecklistPoints call and null before the first one.
        /// </summary>
        private Dictionary<IOrderRequirement, ChecklistPointController> checklistPointControllers;

        [SerializeField] private GameObject tutorialArrow;

        private void Awake() {
            // GameManager.BoxOrderController and its drop handler must exist when this awakes.
            GameManager.BoxOrderController.BunnyDropInBoxHandler.OnBunnyReject += HandleBunnyReject;
        }

        public void SetChecklistPoints(Order order, bool showCheckboxes = false) {
            CleanList();
            checklistPointControllers = new Dictionary<IOrderRequirement, ChecklistPointController>();
            for(int i = 0; i < order.OrderRequirements.Count; i++) {
                GameObject newChecklistPoint = Instantiate(AssetsManager.Prefabs["ChecklistPoint"], checklistPointsHolder);
                // Lines go only between points. Three requirements give point, line, point, line,
                // point.
                if(i + 1 < order.OrderRequirements.Count) {
                    Instantiate(AssetsManager.Prefabs["ChecklistLine"], checklistPointsHolder);
                }

                ChecklistPointController checklistPointController = newChecklistPoint.GetComponent<ChecklistPointController>();
                checklistPointController.SetOrderRequirementDisplay(order.OrderRequirements[i]);
                checklistPointController.DisplayCheckbox(showCheckboxes);
                // Dictionary.Add throws if the same requirement object appears twice in the order.
                checklistPointControllers.Add(order.OrderRequirements[i], checklistPointController);
            }
        }

        private void HandleBunnyReject(OrderRequirementCheckResult result) {
            foreach(KeyValuePair<IOrderRequirement, bool> requirementCheck in result.RequirementChecks) {
                // Only failed checks blink. Requirements not in the current map are skipped by
                // TryGetValue.
                if(requirementCheck.Value) {
                    continue;
                }

                if(checklistPointControllers.TryGetValue(requirementCheck.Key, out ChecklistPointController checklistPointController)) {
                    checklistPointController.StartBlink();
                }
            }
        }

        private void CleanList() {
            // Destroy takes effect at the end of the frame, so the old pieces are still under the
            // holder while the new ones are instantiated.
            foreach(Transform checklistPiece in checklistPointsHolder) {
                Destroy(checklistPiece.gameObject);
            }
        }

        /// <summary>
        /// Uses the indexer, so every key must be in the current map or a KeyNotFoundException is
        /// thrown.
        /// </summary>
        public void SetCheckboxes(IReadOnlyDictionary<IOrderRequirement, bool> requirementChecks) {
            foreach(KeyValuePair<IOrderRequirement, bool> requirementCheck in requirementChecks) {
                checklistPointControllers[requirementCheck.Key].CheckBox(requirementCheck.Value);
            }
        }

        public void ShowArrow() {
            tutorialArrow.SetActive(true);
        }

        public void HideArrow() {
            tutorialArrow.SetActive(false);
        }

    }
}
