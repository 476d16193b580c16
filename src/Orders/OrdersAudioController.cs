/*
 * Plays this component's audio source each time the current location changes to the orders
 * location; changes to any other location are ignored.
 */
using Audio.SourceControl;
using Locations;

namespace Orders
{
    public class OrdersAudioController : AudioSourceController
    {
        private void Awake()
        {
            LocationsManager.OnLocationChange += HandleLocationChange;
        }

        private void HandleLocationChange(Location location)
        {
            if (location == Location.Orders)
            {
                AudioSource.Play();
            }
        }

        private void OnDestroy()
        {
            LocationsManager.OnLocationChange -= HandleLocationChange;
        }
    }
}
