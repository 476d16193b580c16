/*
 * Holds four inspector-set colours for the base, hover, selected and disabled icon states, and
 * exposes each one read-only; nothing here applies them.
 */
using UnityEngine;

namespace Locations.LocationIcons
{
    public class LocationIconsGroupController : MonoBehaviour
    {
        [SerializeField] private Color baseColor;
        [SerializeField] private Color hoverColor;
        [SerializeField] private Color selectedColor;
        [SerializeField] private Color disabledColor;
        
        public Color BaseColor => baseColor;
        public Color HoverColor => hoverColor;
        public Color SelectedColor => selectedColor;
        public Color DisabledColor => disabledColor;
    }
}
