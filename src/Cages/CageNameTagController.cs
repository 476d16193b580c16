/*
 * Shows a cage's name text and switches its color between a stored base color and an optional
 * override.
 */
using TMPro;
using UnityEngine;

namespace Cages
{
    public class CageNameTagController : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI textComponent;
        
        private Color baseColor = Color.white;
        
        private void Awake()
        {
            SetText("");
        }
        
        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, and it fills the
        /// text reference from the same GameObject.
        /// </summary>
        private void Reset()
        {
            textComponent = GetComponent<TextMeshProUGUI>();
        }
        
        private void SetColor(Color color)
        {
            textComponent.color = color;
        }

        public void SetText(string text)
        {
            textComponent.text = text;
        }
        
        public void SetBaseColor(Color color)
        {
            baseColor = color;
            SetColor(color);
        }
        
        public void UseOverrideColor(Color? overrideColor)
        {
            // A null override restores the base color from SetBaseColor, which is white until
            // first set.
            SetColor(overrideColor ?? baseColor);
        }
    }
}
