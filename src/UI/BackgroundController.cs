/*
 * Swaps the background image to the sprite that backgroundSprites maps to each new location. It
 * subscribes to LocationsManager's location-change event on Awake and unsubscribes on destroy.
 */
using Locations;
using Locations.LocationIcons;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class BackgroundController : MonoBehaviour
    {
        [SerializeField] private Image background;
        [SerializeField] private LocationsListOfSprites backgroundSprites;
        
        private void Awake()
        {
            LocationsManager.OnLocationChange += SetBackground;
        }

        private void SetBackground(Location location)
        {
            background.sprite = backgroundSprites[location];
        }
        
        private void OnDestroy()
        {
            LocationsManager.OnLocationChange -= SetBackground;
        }
    }
}
