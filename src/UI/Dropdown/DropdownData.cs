/*
 * Immutable description of one dropdown option: its label, whether it starts selected, the action
 * run when it is picked, and an optional font override.
 */
using System;
using UI.Fonts;

namespace UI.Dropdown {
    /// <summary>
    /// It holds some data for a single option
    /// </summary>
    public class DropdownData {
        public readonly string DisplayString;
        public readonly bool IsDefault;
        public readonly Action CallbackAction;
        /// <summary>
        /// Null leaves the DropdownElement's font unchanged.
        /// </summary>
        public readonly FontsCollectionEnum? LangFont;

        public DropdownData(string displayString, bool isDefault, Action callbackAction, FontsCollectionEnum? langFont = null)
        {
            DisplayString = displayString;
            IsDefault = isDefault;
            CallbackAction = callbackAction;
            LangFont = langFont;
        }
    }
}
