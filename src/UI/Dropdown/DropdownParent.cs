using System;
using System.Collections.Generic;
using TMPro;
using UI.Button;
using UnityEngine;

namespace UI.Dropdown {
    /// <summary>
    /// The visible part of a dropdown: a head button showing the chosen option, which folds out the
    /// list of options built from the values its pilot sends.
    /// </summary>
    public class DropdownParent : MonoBehaviour {
        [SerializeField] private ButtonController headButton;
        [SerializeField] private TextMeshProUGUI headTextComponent;
        [SerializeField] private GameObject optionsList;
        [SerializeField] private Transform optionsParent;
        [SerializeField] private DropdownElement dropdownElementPrefab;

        private readonly List<DropdownElement> dropdownElements = new List<DropdownElement>();
        private bool isCollapsed;

        /// <summary>
        /// Raised on every click on the head; starts with an empty handler so invoking it never
        /// needs a null check.
        /// </summary>
        public event Action OnClick = () => { };

        private void Awake()
        {
            headButton.OnClick += HandleHeadClick;
            Collapse(true);
        }

        /// <summary>
        /// Folds the options list in, or out with false.
        /// </summary>
        public void Collapse(bool toCollapse)
        {
            isCollapsed = toCollapse;
            optionsList.SetActive(!toCollapse);
        }

        /// <summary>
        /// A disabled dropdown ignores clicks on its head and stays folded.
        /// </summary>
        public void Disable(bool toDisable)
        {
            headButton.Enable(!toDisable);
            if (toDisable)
            {
                Collapse(true);
            }
        }

        /// <summary>
        /// Replaces every option with one per value, in order; the default one is marked and shown
        /// on the head.
        /// </summary>
        public void ReceiveDropdownValues(List<DropdownData> dropdownData)
        {
            foreach (DropdownElement dropdownElement in dropdownElements)
            {
                Destroy(dropdownElement.gameObject);
            }
            dropdownElements.Clear();

            foreach (DropdownData data in dropdownData)
            {
                DropdownElement dropdownElement = Instantiate(dropdownElementPrefab, optionsParent);
                dropdownElement.Init(data);
                dropdownElement.Button.OnClick += data.CallbackAction;
                dropdownElement.Button.OnClick += () => ShowChosen(dropdownElement, data);
                dropdownElements.Add(dropdownElement);

                if (data.IsDefault)
                {
                    headTextComponent.text = data.DisplayString;
                }
            }
        }

        /// <summary>
        /// The clicked option becomes the marked one and the head shows it.
        /// </summary>
        private void ShowChosen(DropdownElement chosen, DropdownData data)
        {
            headTextComponent.text = data.DisplayString;
            foreach (DropdownElement dropdownElement in dropdownElements)
            {
                dropdownElement.Button.Select(dropdownElement == chosen);
            }
        }

        private void HandleHeadClick()
        {
            Collapse(!isCollapsed);
            OnClick.Invoke();
        }

        private void OnDestroy()
        {
            // The button may already be destroyed when this object is torn down.
            if (headButton != null)
            {
                headButton.OnClick -= HandleHeadClick;
            }
        }
    }
}
