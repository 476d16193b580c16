/*
 * An asset, created from the editor menu, that pairs a cage border sprite with a text colour,
 * white unless set.
 */
using UnityEngine;

namespace Cages
{
    [CreateAssetMenu(menuName = "CageBorder")]
    public class CageBorder : ScriptableObject
    {
        [SerializeField] private Color textColor = Color.white;
        [SerializeField] private Sprite sprite;
        
        public Sprite Sprite => sprite;
        public Color TextColor => textColor;
    }
}
