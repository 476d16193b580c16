/*
 * Builds dropdown options from every value of an enum; subclasses supply labels, fonts and the
 * current value, and picking an option raises OnSelect with that value.
 */
using System;
using System.Collections.Generic;
using UI.Fonts;
using static Tools.EnumHelpers;

namespace UI.Dropdown {
    public abstract class GenericDropdownPilot<T> : DropdownPilot where T : struct, IConvertible
    {
        protected abstract FontsCollectionEnum? GetFontCollectionEnum(T enumValue);
        protected abstract string GetDisplayStringFromEnumValue(T enumValue);
        protected abstract T GetReferenceEnumValue();
        public event Action<T> OnSelect = _ => { };

        /// <summary>
        /// Refreshes the whole dropdown
        /// </summary>
        public override void Refresh()
        {
            List<DropdownData> dropdownData = new List<DropdownData>();
            
            // Options follow GetValues<T> order; with reference B among A, B and C, only B is
            // marked default.
            foreach (T enumValue in GetValues<T>())
            {
                DropdownData data = new DropdownData(GetDisplayStringFromEnumValue(enumValue), enumValue.Equals(GetReferenceEnumValue()), 
                    OnDropdownSelect, GetFontCollectionEnum(enumValue));
                dropdownData.Add(data);
                
                // Each closure captures its own iteration's enumValue; listeners run before the
                // parent collapses.
                void OnDropdownSelect()
                {
                    OnSelect(enumValue);
                    DropdownParent.Collapse(true);
                }
            }
            
            DropdownParent.ReceiveDropdownValues(dropdownData);
        }
    }
}
