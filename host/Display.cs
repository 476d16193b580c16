using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// What the screen shows, as text: the active objects in their hierarchy, with the text, sprites and colours they
    /// show and the sounds they play.
    /// </summary>
    public static class Display
    {
        public static string Show(string root)
        {
            var text = new StringBuilder();
            var roots = root.Length > 0 ? new[] { Pointer.Find(root) } : Engine.RootObjects().Where(r => r.activeInHierarchy).ToArray();
            // A named object is left out as it would be in the whole scene: under a group faded out, say.
            bool Hidden(Transform t) => t != null && (!IsShown(t) || Hidden(t.parent));
            foreach (GameObject go in roots)
                if (!Hidden(go.transform.parent)) Append(text, go.transform, 0);
            return text.ToString();
        }

        /// <summary>
        /// Active, and not in a group faded out (as the menu's credits until opened) nor on a disabled canvas (the
        /// raycast block when off).
        /// </summary>
        private static bool IsShown(Transform t) => t.gameObject.activeInHierarchy
            && !(t.GetComponent<CanvasGroup>() is CanvasGroup group && group.alpha <= 0f) && !(t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled);

        private static void Append(StringBuilder text, Transform t, int depth)
        {
            if (!IsShown(t)) return;
            text.Append(' ', depth * 2).Append(t.name);
            // Nor is what lies wholly outside the view, itself and all it holds (a screen the camera has panned away
            // from, the clock waiting above the screen's edge): named, and not looked into.
            if (IsOffView(t) == true)
            {
                text.AppendLine(" (off view)");
                return;
            }
            TMP_Text label = t.GetComponent<TMP_Text>();
            // Only the characters typed so far (maxVisibleCharacters) are on screen.
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                text.Append(" \"").Append(new string(label.GetParsedText().Take(Mathf.Max(0, label.maxVisibleCharacters)).ToArray())).Append('"');
            // A bar that grows from its bottom edge (a gauge's fill) shows how full it is against its parent.
            if (t is RectTransform bar && bar.pivot.y == 0f && t.parent is RectTransform frame && frame.sizeDelta.y > 0f)
                text.Append(" [").Append((bar.sizeDelta.y / frame.sizeDelta.y).ToString("0.00", CultureInfo.InvariantCulture)).Append(']');
            Slider slider = t.GetComponent<Slider>();
            if (slider != null) text.Append(" [").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
            // An image or sprite whose sprite the game has swapped (a ticked checkbox, a bunny's face) shows that sprite's
            // name, or the size of a picture that the game has made (a photo).
            Sprite sprite = t.GetComponent<Image>() is Image image ? image.sprite : t.GetComponent<SpriteRenderer>() is SpriteRenderer renderer ? renderer.sprite : null;
            if (sprite != null && sprite.name != t.name.Replace("(Clone)", ""))
                text.Append(" (").Append(sprite.name.Length > 0 ? sprite.name
                    : "picture " + sprite.rect.width.ToString(CultureInfo.InvariantCulture) + " x " + sprite.rect.height.ToString(CultureInfo.InvariantCulture)).Append(')');
            // So does a colour that is not plain white (a tint, a greyed item, a red flash): #RRGGBB, and its alpha if not opaque.
            Color color = t.GetComponent<Graphic>() is Graphic graphic ? graphic.color : t.GetComponent<SpriteRenderer>() is SpriteRenderer tinted ? tinted.color : Color.white;
            string Hex(float value) => Mathf.RoundToInt(Mathf.Clamp01(value) * 255f).ToString("X2");
            string rgba = Hex(color.r) + Hex(color.g) + Hex(color.b) + (Hex(color.a) == "FF" ? "" : Hex(color.a));
            if (rgba != "FFFFFF") text.Append(" (#").Append(rgba).Append(')');
            // A turned UI piece (a clock's hand) shows its angle.
            int angle = Mathf.RoundToInt(Mathf.Repeat(t.localEulerAngles.z + 180f, 360f) - 180f);
            if (t is RectTransform && angle != 0) text.Append(" (turned ").Append(angle).Append("°)");
            AudioSource audio = t.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying) text.Append(" (playing ").Append(audio.clip.name).Append(')');
            text.AppendLine();
            foreach (Transform child in t) Append(text, child, depth + 1);
        }

        /// <summary>
        /// Whether what the object draws or takes the pointer on (its rect, collider or renderer) and what all it
        /// holds draw lie wholly outside the view (the screen canvas's rect for UI on the screen, the main camera's
        /// view for the world and the canvases in it): null when none of it draws (a manager, a handle).
        /// </summary>
        private static bool? IsOffView(Transform t)
        {
            bool? off = null;
            foreach (Transform child in t)
                if (IsShown(child))
                    switch (IsOffView(child))
                    {
                        case false: return false;
                        case true: off = true; break;
                    }
            Vector2 centre = t.position, size = Vector2.zero;
            if (t is RectTransform rect)
            {
                size = Vector2.Scale(rect.sizeDelta, t.lossyScale);
                centre += Vector2.Scale(new Vector2(0.5f, 0.5f) - rect.pivot, size);
            }
            else if (t.GetComponent<Collider2D>() is Collider2D collider)
            {
                centre = collider.bounds.center;
                size = collider.bounds.size;
            }
            else if (t.GetComponent<Renderer>() == null) return off;
            Vector2 viewCentre = Vector2.zero, viewSize;
            if (t is RectTransform && !Pointer.InWorld(t.gameObject))
            {
                RectTransform screen = Pointer.RootCanvas(t) is Canvas canvas ? canvas.transform as RectTransform : null;
                if (screen == null || screen == t) return false;
                viewSize = screen.sizeDelta;
            }
            else
            {
                Camera camera = Camera.main;
                if (camera == null) return false;
                viewCentre = camera.transform.position;
                viewSize = new Vector2(camera.aspect, 1f) * camera.orthographicSize * 2f;
            }
            Vector2 gap = centre - viewCentre, reach = (size + viewSize) / 2f;
            return Mathf.Abs(gap.x) > reach.x || Mathf.Abs(gap.y) > reach.y;
        }
    }
}
