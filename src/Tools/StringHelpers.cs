using System.Collections.Generic;
using System.Text.RegularExpressions;
using Managers;

namespace Tools
{
    /// <summary>
    /// Text utilities for dialogues and UI strings.
    /// </summary>
    public static class StringHelpers
    {
        /// <summary>
        /// A variable is a key between braces, e.g. "{moko}".
        /// </summary>
        private static readonly Regex VariableRegex = new Regex(@"\{(\w+)\}");

        /// <summary>
        /// Replaces each {key} with its value from the localized dialogue variables, then from the
        /// common variables; an unknown key is left as it is.
        /// </summary>
        public static string ReplaceVariables(string text)
        {
            return VariableRegex.Replace(text, match =>
            {
                string key = match.Groups[1].Value;
                if (TryGetVariable(AssetsManager.DialogueVariablesStringsDictionary, key, out string value)
                    || TryGetVariable(AssetsManager.CommonVariables, key, out value))
                {
                    return value;
                }
                return match.Value;
            });
        }

        private static bool TryGetVariable(IReadOnlyDictionary<string, string> variables, string key, out string value)
        {
            value = null;
            return variables != null && variables.TryGetValue(key, out value);
        }

        /// <summary>
        /// "moko" gives "Moko"; an empty string stays empty.
        /// </summary>
        public static string ToUpperFirstLetter(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return char.ToUpper(text[0]) + text.Substring(1);
        }
    }
}
