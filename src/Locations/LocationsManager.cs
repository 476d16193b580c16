/*
 * Keeps the current location as global state and broadcasts changes through OnLocationChange. It
 * also enables or disables location icons through the controller list held by
 * GameManager.UIController, which must exist before those calls.
 */
using System;

namespace Locations
{
    public static class LocationsManager
    {
        public static Location CurrentLocation { get; private set; }

        /// <summary>
        /// Static state outlives scene loads, so this resets the location to Bunnies and drops
        /// every subscriber. Handlers added before this call are lost.
        /// </summary>
        public static void Initialize()
        {
            CurrentLocation = Location.Bunnies;
            OnLocationChange = delegate { };
        }

        /// <summary>
        /// The location is set before the event so handlers reading CurrentLocation see the new
        /// value. There is no equality check, so choosing the current location raises the event
        /// again.
        /// </summary>
        public static void ChangeCurrentLocation(Location newLocation)
        {
            CurrentLocation = newLocation;
            OnLocationChange.Invoke(newLocation);
        }

        public static void EnableLocation(Location location) => Managers.GameManager.UIController.LocationIconExtensionController.LocationIconControllers[location].Enable(true);

        public static void EnableLocations()
        {
            LocationIcons.LocationsListOfLocationIconControllers locationControllers =
                Managers.GameManager.UIController.LocationIconExtensionController.LocationIconControllers;

            foreach (Location location in Tools.EnumHelpers.GetValues<Location>())
            {
                if (location != Location.Achievements) //Achievements location is left unenabled
                {
                    locationControllers[location].Enable(true);
                }
            }
        }

        /// <summary>
        /// A null exception disables every location; otherwise every location except that one is
        /// disabled.
        /// </summary>
        public static void DisableLocationsExcept(Location? exception)
        {
            LocationIcons.LocationsListOfLocationIconControllers locationControllers =
                Managers.GameManager.UIController.LocationIconExtensionController.LocationIconControllers;

            if (exception.HasValue)
            {
                foreach (Location location in Tools.EnumHelpers.GetValues<Location>())
                {
                    if (location != exception.Value)
                    {
                        locationControllers[location].Enable(false);
                    }
                }
            }
            else
            {
                foreach (Location location in Tools.EnumHelpers.GetValues<Location>())
                {
                    locationControllers[location].Enable(false);
                }
            }
        }

        /// <summary>
        /// Starting with an empty delegate lets Invoke run when there are no subscribers.
        /// </summary>
        public static event Action<Location> OnLocationChange = delegate { };
    }
}
