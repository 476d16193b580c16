/*
 * Drives the expandable strip of location icons. Pointer enter, pointer exit and the burger button
 * call OpenMenu and CloseMenu, which set the "expansion" float on the background animator and on
 * the icon animators. A location change force-collapses the strip and ignores pointer events until
 * the main camera reports it has stopped moving. Animator state behaviours register through the
 * Subscribe methods, so reaching the expanded or collapsed state plays a short horizontal scale
 * wobble on the background. The canvas sort order follows the raycast-block overlay as it appears
 * and disappears.
 */
using DG.Tweening;
using Inputs.MouseInteractions;
using JetBrains.Annotations;
using Locations.LocationIcons.StateMachineBehaviours;
using Managers;
using Tools;
using UI.TutorialArrow;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Locations.LocationIcons
{
	public class LocationIconExtensionController : MonoBehaviour, ITutorialArrowOwner, IPointerEnterHandler, IPointerExitHandler
	{
		/// <summary>
		/// Hashed once so parameter calls skip string hashing; each name must match a parameter in
		/// the icon and background animators.
		/// </summary>
		private static readonly int Expansion = Animator.StringToHash("expansion");
		private static readonly int ForceHide = Animator.StringToHash("forceHide");
		private static readonly int Collapse  = Animator.StringToHash("forceCollapse");
		private static readonly int ForceShow = Animator.StringToHash("forceShow");

		[SerializeField] private BackButtonIconController backButtonController = null;

		[Header("Location icons references")]
		[SerializeField] private LocationsListOfLocationIconControllers locationIconControllers = null;

		[SerializeField] private RectTransform locationIconBackgroundTransform = null;

		[SerializeField] private Animator locationIconExtensionAnimator = null;

		[SerializeField] private Canvas locationIconCanvas = null;
		
		
		[Header("Tutorial references")]
		[SerializeField] private GameObject arrow = null;

		/// <summary>
		/// Used while the raycast-block overlay is up; any canvas ordered between 3 and
		/// RegularSortingOrder (15) then draws over the icons.
		/// </summary>
		private const int DuringRaycastBlockSortingOrder = 3;
		private const int RegularSortingOrder = 15;

		/// <summary>
		/// Set by a location change; the next OpenMenu that gets past its guards clears it and
		/// restores raycasts.
		/// </summary>
		private bool isForceCollapsed         = false;
		/// <summary>
		/// True from a location change until the camera's done-moving event, blocking both OpenMenu
		/// and CloseMenu.
		/// </summary>
		private bool arePointerEventsDisabled = false;

		/// <summary>
		/// Kept so a new wobble, the opposite pointer event or OnDestroy can kill the one still
		/// running.
		/// </summary>
		[CanBeNull] private Tweener endExpansionTweener = null;
		[CanBeNull] private Tweener endCollapseTweener = null;

		public LocationsListOfLocationIconControllers LocationIconControllers => locationIconControllers;

		private void Awake()
		{
			arePointerEventsDisabled = false;
			// Starts collapsed with only Bunnies shown; the GameManager controllers and
			// backButtonController must already exist at Awake.
			RefreshIcons();
			AllowRaycasting();
			LocationsManager.OnLocationChange += HandleLocationChange;

			GameManager.UIController.RaycastBlockCanvasController.OnRaycastBlockOverlayAppear += SortBehindDialogueCanvas;
			GameManager.UIController.RaycastBlockCanvasController.OnRaycastBlockOverlayDisappear += SortOverDialogueCanvas;
			
			backButtonController.OnBurgerClick += HandleBurgerClick;
		}

		private void SortBehindDialogueCanvas()
		{
			locationIconCanvas.sortingOrder = DuringRaycastBlockSortingOrder;
		}

		private void SortOverDialogueCanvas()
		{
			locationIconCanvas.sortingOrder = RegularSortingOrder;
		}

		private void HandleLocationChange(Location location)
		{
			isForceCollapsed = true;
			arePointerEventsDisabled = true;
			RefreshIcons();

			// If the base layer is not already in IconBackgroundCollapsed, it fires the collapse
			// trigger, zeroes expansion and turns off raycasts on every icon but Bunnies.
			if (!locationIconExtensionAnimator.GetCurrentAnimatorStateInfo(0).IsName("IconBackgroundCollapsed"))
			{
				locationIconExtensionAnimator.SetTrigger(Collapse);
				locationIconExtensionAnimator.SetFloat(Expansion, 0);
				PreventRaycasting();
			}
			
			// The handler removes itself on its first call, so pointer events come back once per
			// camera move.
			GameManager.MainCameraController.OnCameraDoneMoving += HandleCameraDoneMoving;
		}
		
		private void HandleCameraDoneMoving()
		{
			GameManager.MainCameraController.OnCameraDoneMoving -= HandleCameraDoneMoving;
			arePointerEventsDisabled = false;
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			OpenMenu();
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			CloseMenu();
		}

		private void HandleBurgerClick()
		{
			OpenMenu();
		}
		
		private void OpenMenu()
		{
			// While a bunny is dragged, menu events are ignored completely, and running tweeners
			// are left alone.
			if (MouseInteractionsManager.IsBunnyBeingDragged)
			{
				return;
			}
			
			// The collapse wobble is killed before the disabled check, so even a blocked enter
			// stops it.
			endCollapseTweener?.Kill();
			
			if (arePointerEventsDisabled)
			{
				return;
			}

			if (isForceCollapsed)
			{
				isForceCollapsed = false;
				// AllowRaycasting enables every icon only when the current location is Bunnies.
				AllowRaycasting();
			}

			// Outside Bunnies, opening only clears the forced-collapse state without expanding.
			if (LocationsManager.CurrentLocation == Location.Bunnies)
			{
				StartExpansion();
			}
		}

		private void CloseMenu()
		{
			if (MouseInteractionsManager.IsBunnyBeingDragged)
			{
				return;
			}

			endExpansionTweener?.Kill();
			
			if (arePointerEventsDisabled)
			{
				return;
			}

			StartCollapsing();
		}

		private void StartExpansion()
		{
			locationIconExtensionAnimator.SetFloat(Expansion, 1);
			
			// Only reached in Bunnies, so every other icon is unhidden and set to expansion 1,
			// matching the background.
			foreach (Location location in EnumHelpers.GetValues<Location>())
			{
				if (location != LocationsManager.CurrentLocation)
				{
					locationIconControllers[location].Animator.SetBool(ForceHide, false);
					locationIconControllers[location].Animator.SetFloat(Expansion, 1);
				}
			}
		}

		private void StartCollapsing()
		{
			// -1 is the opposite of StartExpansion's 1; the background and every icon but Bunnies
			// get it.
			locationIconExtensionAnimator.SetFloat(Expansion, -1);
			
			foreach (Location location in EnumHelpers.GetValues<Location>())
			{
				// Bunnies is skipped because its icon stays shown when collapsed.
				if (location != Location.Bunnies)
				{
					locationIconControllers[location].Animator.SetFloat(Expansion, -1);
				}
			}
		}

		/// <summary>
		/// Hides every icon except Bunnies, which is forced visible.
		/// </summary>
		private void RefreshIcons()
		{
			foreach (Location location in EnumHelpers.GetValues<Location>())
			{
				if (location != Location.Bunnies)
				{
					locationIconControllers[location].Animator.SetBool(ForceShow, false);
					locationIconControllers[location].Animator.SetBool(ForceHide, true);
				}
				else
				{
					locationIconControllers[location].Animator.SetBool(ForceShow, true);
					locationIconControllers[location].Animator.SetBool(ForceHide, false);
				}
			}
		}

		private void AllowRaycasting()
		{
			// Outside Bunnies, only the Bunnies icon is enabled, and the other icons keep their
			// current raycast state.
			if (LocationsManager.CurrentLocation == Location.Bunnies)
			{
				foreach (LocationIconController locationIconController in locationIconControllers)
				{
					locationIconController.EnableRaycast(true);
				}
			}
			else
			{
				locationIconControllers[Location.Bunnies].EnableRaycast(true);
			}

		}

		private void PreventRaycasting()
		{
			// The Bunnies icon keeps its raycast, so it stays clickable after a forced collapse.
			foreach (Location location in EnumHelpers.GetValues<Location>())
			{
				if (location != Location.Bunnies)
				{
					locationIconControllers[location].EnableRaycast(false);
				}
			}
		}
		
		private void OnDestroy()
		{
			endExpansionTweener?.Kill();
			endCollapseTweener?.Kill();
			LocationsManager.OnLocationChange -= HandleLocationChange;
			
			// The unsubscribe runs only when both the UI controller and its raycast-block
			// controller are non-null.
			if (GameManager.UIController != null && GameManager.UIController.RaycastBlockCanvasController != null)
			{
				GameManager.UIController.RaycastBlockCanvasController.OnRaycastBlockOverlayAppear -= SortBehindDialogueCanvas;
				GameManager.UIController.RaycastBlockCanvasController.OnRaycastBlockOverlayDisappear -= SortOverDialogueCanvas;
			}

			// Unity's bool check is false for a null or destroyed component.
			if (backButtonController)
			{
				backButtonController.OnBurgerClick -= HandleBurgerClick;
			}
		}
		
		public void ShowArrow()
		{
			arrow.SetActive(true);
		}

		public void HideArrow()
		{
			arrow.SetActive(false);
		}

		/// <summary>
		/// Called by state behaviours; pair each subscribe with the matching unsubscribe, or a
		/// handler can fire twice or linger.
		/// </summary>
		public void SubscribeToExpandedEvent(AbstractBackgroundEnterBehaviour behaviour)
		{
			behaviour.OnEnter += HandleExpansionComplete;
		}

		public void SubscribeToCollapsedEvent(AbstractBackgroundEnterBehaviour behaviour)
		{
			behaviour.OnEnter += HandleCollapseComplete;
		}
		
		public void UnsubscribeFromExpandedEvent(AbstractBackgroundEnterBehaviour behaviour)
		{
			behaviour.OnEnter -= HandleExpansionComplete;
		}

		public void UnsubscribeFromCollapsedEvent(AbstractBackgroundEnterBehaviour behaviour)
		{
			behaviour.OnEnter -= HandleCollapseComplete;
		}

		private void HandleExpansionComplete()
		{
			endExpansionTweener?.Kill();
			
			// Tweens x from 0 to 0.03 over 0.7 s with a flash ease, so the background's x scale
			// swings between 1 and 1.03 while y and z are held at 1.
			endExpansionTweener = DOTween.To(() => 0, x =>
			{
				locationIconBackgroundTransform.localScale = new Vector3(1 + x, 1, 1);
			}, 0.03f, 0.7f).SetEase(Ease.InOutFlash, 6, 1);
		}
		
		private void HandleCollapseComplete()
		{
			endCollapseTweener?.Kill();
			
			// Same shape as the expansion wobble but narrowing: x scale swings between 1 and 0.94.
			endCollapseTweener = DOTween.To(() => 0, x =>
			{
				locationIconBackgroundTransform.localScale = new Vector3(1 - x, 1, 1);
			}, 0.06f, 0.7f).SetEase(Ease.InOutFlash, 6, 1);
		}
	}
}
