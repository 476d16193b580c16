/*
 * Six font collections: Latin first, then Russian, Korean, Japanese and two Chinese scripts.
 */
using Localization;
using TMPro;
using UnityEngine;

namespace UI.Fonts
{
    public enum FontsCollectionEnum
    {
        Latin,
        Russian,
        Korean,
        Japanese,
        SimplifiedChinese,
        TraditionalChinese
    }

}
