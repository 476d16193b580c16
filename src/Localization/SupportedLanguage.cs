/*
 * Thirteen supported languages, with English first, so it is the default value. Chinese appears in
 * both simplified and traditional forms.
 */
namespace Localization
{
    public enum SupportedLanguage
    {
        English,
        French,
        Spanish,
        Brazilian,
        Japanese,
        Korean,
        SimplifiedChinese,
        TraditionalChinese,
        Italian,
        Polish,
        Russian,
        Turkish,
        German,
    }
}
