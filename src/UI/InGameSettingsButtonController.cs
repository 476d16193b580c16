/*
 * Drives the in-game settings button. Hover enter and exit set the animator's entering parameter
 * to 1 and -1, and a click asks GameManager to handle a pause press. Hover reactions are ignored
 * while a bunny or an item is being dragged. When a drag ends over the button, the enter state is
 * applied then and the style is refreshed. The color style controller is linked to this object as
 * its pilot in Start.
 */
using Bunnies;
using Inputs.MouseInteractions;
using UI.Button;
using UI.Button.Styles;
using UnityEngine;

namespace UI
{
    public class InGameSettingsButtonController : MonoBehaviour, IButtonStylePilot
    {
        [SerializeField] private ButtonController buttonController;
        [SerializeField] private ColorButtonStyleController buttonStyleController;
        [SerializeField] private Animator animator;
        
        private static readonly int Entering = Animator.StringToHash("entering");
        
        private void Awake()
        {
            buttonController.OnEnter += HandleEnter;
            buttonController.OnExit += HandleExit;
            buttonController.OnClick += HandleClick;
            
            MouseInteractionsManager.OnBunnyDragEnd += HandleBunnyDragEnd;
            MouseInteractionsManager.OnItemDragEnd += HandleDragEnd;
        }

        private void Start()
        {
            buttonStyleController.LinkToPilot(this);
        }

        public bool CanBeHovered()
        {
            return !MouseInteractionsManager.IsBunnyBeingDragged &&
                   !MouseInteractionsManager.IsItemBeingDragged;
        }
        
        private void HandleBunnyDragEnd(BunnyController bunny)
        {
            HandleDragEnd();
        }


        private void HandleDragEnd()
        {
            // HandleEnter skipped any enter that happened during the drag. This catches up when
            // the pointer is still over the button as the drag ends.
            if (buttonController.IsHovered)
            {
                animator.SetFloat(Entering, 1f);
                buttonStyleController.Refresh();
            }
        }

        private void HandleEnter()
        {
            if (CanBeHovered())
            {
                animator.SetFloat(Entering, 1f);
            }
        }
        
        private void HandleExit()
        {
            if (CanBeHovered())
            {
                animator.SetFloat(Entering, -1f);
            }
        }
        
        private void HandleClick() => Managers.GameManager.HandlePausePress();

        private void OnDestroy()
        {
            // Guards against the button controller being destroyed before this object.
            if (buttonController != null)
            {
                buttonController.OnEnter -= HandleEnter;
                buttonController.OnExit -= HandleExit;
                buttonController.OnClick -= HandleClick;
            }

            MouseInteractionsManager.OnBunnyDragEnd -= HandleBunnyDragEnd;
            MouseInteractionsManager.OnItemDragEnd -= HandleDragEnd;
        }
    }
}
