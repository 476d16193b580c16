// Stand-in for the outside package TextMesh Pro (TMPro), a plain stand-in: text components hold their text,
// colour, font, material and alignment and parse rich text; nothing is drawn.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        Midline = 4610
    }

    /// <summary>
    /// What the last text update found: the characters of the text without its rich-text tags.
    /// </summary>
    public class TMP_TextInfo
    {
        public int characterCount;
        internal string parsedText = "";
    }

    /// <summary>
    /// Base of the text components.
    /// </summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        private static readonly Regex RichTextTag = new Regex("<[^<>]*>");

        [SerializeField] protected string m_text = "";
        [SerializeField] protected TMP_FontAsset m_fontAsset;
        [SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
        [SerializeField] protected int m_maxVisibleCharacters = 99999;
        [SerializeField] protected Material m_sharedMaterial;
        [NonSerialized] private Material m_fontMaterial;
        private TMP_TextInfo m_textInfo;
        private string m_parsedSource;

        public string text
        {
            get => m_text;
            set => m_text = value ?? "";
        }

        /// <summary>
        /// A new font brings its own material.
        /// </summary>
        public TMP_FontAsset font
        {
            get => m_fontAsset;
            set
            {
                m_fontAsset = value;
                m_sharedMaterial = value != null ? value.material : null;
            }
        }

        /// <summary>
        /// Reading gives this text its own copy of the material it uses, so changing it leaves the font
        /// asset and other texts alone; writing sets the material the text uses.
        /// </summary>
        public Material fontMaterial
        {
            get
            {
                if (m_fontMaterial == null || m_fontMaterial != m_sharedMaterial)
                {
                    m_fontMaterial = m_sharedMaterial != null
                        ? new Material(m_sharedMaterial)
                        : new Material(Shader.Find("TextMeshPro/Distance Field"));
                    m_sharedMaterial = m_fontMaterial;
                }
                return m_fontMaterial;
            }
            set => m_sharedMaterial = value;
        }

        public TextAlignmentOptions alignment
        {
            get => m_textAlignment;
            set => m_textAlignment = value;
        }

        public int maxVisibleCharacters
        {
            get => m_maxVisibleCharacters;
            set => m_maxVisibleCharacters = value;
        }

        /// <summary>
        /// Brought up to date with the text, as Unity does before each frame is drawn.
        /// </summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                if (m_textInfo == null || m_parsedSource != m_text)
                {
                    ForceMeshUpdate();
                }
                return m_textInfo;
            }
        }

        /// <summary>
        /// Parses the text now: strips the rich-text tags and counts the characters left.
        /// </summary>
        public void ForceMeshUpdate()
        {
            m_parsedSource = m_text;
            string parsed = RichTextTag.Replace(m_text ?? "", "");
            m_textInfo = new TMP_TextInfo { parsedText = parsed, characterCount = parsed.Length };
        }

        public string GetParsedText() => textInfo.parsedText;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
