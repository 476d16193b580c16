/*
 * Closed, serializable LocationsList of icon controllers, indexed by Location elsewhere.
 */
using System;
using Tools;

namespace Locations.LocationIcons
{
    [Serializable]
    public class LocationsListOfLocationIconControllers : LocationsList<LocationIconController>
    {
    }
}
