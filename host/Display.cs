using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>What the screen shows, as text: the active objects in their hierarchy, with the text they show and the sounds they play.</summary>
    public static class Display
    {
        public static string Show(string root)
        {
            var text = new StringBuilder();
            var roots = root.Length > 0 ? new[] { Pointer.Find(root) } : Engine.RootObjects().Where(r => r.activeInHierarchy).ToArray();
            foreach (GameObject go in roots) Append(text, go.transform, 0);
            return text.ToString();
        }

        private static void Append(StringBuilder text, Transform t, int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            // A group faded out (as the menu's credits until opened) is not on screen.
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0f) return;
            // So is what a disabled canvas holds (the raycast block when off).
            if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return;
            text.Append(' ', depth * 2).Append(t.name);
            TMP_Text label = t.GetComponent<TMP_Text>();
            // Only the characters typed so far (maxVisibleCharacters) are on screen.
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                text.Append(" \"").Append(new string(label.GetParsedText().Take(Mathf.Max(0, label.maxVisibleCharacters)).ToArray())).Append('"');
            // A bar that grows from its bottom edge (a gauge's fill) shows how full it is against its parent.
            if (t is RectTransform bar && bar.pivot.y == 0f && t.parent is RectTransform frame && frame.sizeDelta.y > 0f)
                text.Append(" [").Append((bar.sizeDelta.y / frame.sizeDelta.y).ToString("0.00", CultureInfo.InvariantCulture)).Append(']');
            Slider slider = t.GetComponent<Slider>();
            if (slider != null) text.Append(" [").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
            // An image whose sprite the game has swapped (a ticked checkbox) shows that sprite's name.
            Image image = t.GetComponent<Image>();
            if (image != null && image.sprite != null && image.sprite.name != t.name.Replace("(Clone)", "")) text.Append(" (").Append(image.sprite.name).Append(')');
            AudioSource audio = t.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying) text.Append(" (playing ").Append(audio.clip.name).Append(')');
            text.AppendLine();
            foreach (Transform child in t) Append(text, child, depth + 1);
        }
    }
}
