using UnityEngine;
using UnityEngine.UI;

namespace UI.Button.Styles
{
    /// <summary>
    /// Tints a graphic after its button's state: disabled, hovered, selected or normal. A linked
    /// pilot can refuse the hovered tint.
    /// </summary>
    public class ColorButtonStyleController : ButtonStyleController
    {
        #region LOCAL VARIABLES

        [SerializeField] private Graphic targetGraphic;
        [SerializeField] private Color normalColor = Color.white;
        [SerializeField] private Color hoveredColor = Color.white;
        [SerializeField] private Color selectedColor = Color.white;
        [SerializeField] private Color disabledColor = Color.gray;

        private IButtonStylePilot pilot;

        #endregion

        #region INITIALIZE

        private void Awake()
        {
            Button.OnStateChange += Refresh;
            Refresh();
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// From now on the hovered tint shows only while the pilot allows it.
        /// </summary>
        public void LinkToPilot(IButtonStylePilot buttonStylePilot)
        {
            pilot = buttonStylePilot;
            Refresh();
        }

        public void Refresh()
        {
            if (!Button.IsEnabled)
            {
                targetGraphic.color = disabledColor;
            }
            else if (Button.IsHovered && (pilot == null || pilot.CanBeHovered()))
            {
                targetGraphic.color = hoveredColor;
            }
            else
            {
                targetGraphic.color = Button.IsSelected ? selectedColor : normalColor;
            }
        }

        #endregion

        private void OnDestroy()
        {
            // The button may already be destroyed when this object is torn down.
            if (Button != null)
            {
                Button.OnStateChange -= Refresh;
            }
        }
    }
}
