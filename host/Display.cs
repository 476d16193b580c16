using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;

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
            text.Append(' ', depth * 2).Append(t.name);
            TMP_Text label = t.GetComponent<TMP_Text>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) text.Append(" \"").Append(label.GetParsedText()).Append('"');
            AudioSource audio = t.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying) text.Append(" (playing ").Append(audio.clip.name).Append(')');
            text.AppendLine();
            foreach (Transform child in t) Append(text, child, depth + 1);
        }
    }
}
