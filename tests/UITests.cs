using System.Collections.Generic;
using Host;
using UI.Button;
using UI.Checkbox;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    [Collection("Engine")]
    public class UITests
    {
        [Fact]
        public void AClickRaisesOnClickButNoneWhileTheButtonIsDisabled()
        {
            CheckboxController checkbox = null;
            Engine.Build(() =>
            {
                checkbox = new GameObject("FullscreenCheckbox").AddComponent<CheckboxController>();
                Make.Set(checkbox, "button", checkbox.gameObject.AddComponent<ButtonController>());
                Make.Set(checkbox, "checkboxImage", checkbox.gameObject.AddComponent<Image>());
            });
            var toggles = new List<bool>();
            checkbox.OnToggleChange += toggles.Add;
            ButtonController button = checkbox.GetComponent<ButtonController>();

            Click(button);
            button.Enable(false);
            Click(button);

            Assert.Equal(new[] { true }, toggles);
            Object.DestroyImmediate(checkbox.gameObject);
        }

        private static void Click(Component target) =>
            EventSystem.Execute<IPointerClickHandler>(target.gameObject, h => h.OnPointerClick(new PointerEventData(EventSystem.current)));
    }
}
