using Locations;
using UnityEngine;

namespace Inventory.InventoryAnimation
{
    /// <summary>
    /// Drives the inventory animator's "exiting" float from the current location.
    /// </summary>
    public class InventoryAnimatorController : MonoBehaviour
    {
        private static readonly int Exiting = Animator.StringToHash("exiting");
        
        [SerializeField] private Animator animator;

        private void Awake()
        {
            LocationsManager.OnLocationChange += HandleLocationChange;
        }

        private void HandleLocationChange(Location location)
        {
            // -1 in the bunnies view and 1 anywhere else, so the animation can play forward or in
            // reverse from one float.
            animator.SetFloat(Exiting, location == Location.Bunnies ? -1 : 1);
        }

        private void OnDestroy()
        {
            LocationsManager.OnLocationChange -= HandleLocationChange;
        }
    }
}
