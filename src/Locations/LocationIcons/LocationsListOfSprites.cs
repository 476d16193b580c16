/*
 * Closed, serializable LocationsList of sprites so it can be an inspector field.
 */
using System;
using Tools;
using UnityEngine;

namespace Locations.LocationIcons
{
	[Serializable]
	public class LocationsListOfSprites : LocationsList<Sprite>
	{
	}
}
