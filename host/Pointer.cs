using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    /// <summary>
    /// The player's keyboard and mouse: keys pressed for a frame, and clicks and drags on named objects. A UI object
    /// gets the pointer events (enter, down, up, click; begin drag, drag, drop, end drag) and a world object gets the
    /// mouse over its collider, so the game's own input code sees the button go down and up there.
    /// </summary>
    public static class Pointer
    {
        private static GameObject hovered;

        public static void Key(string name)
        {
            // A name that is no key is a virtual button of the input settings (Debug).
            KeyCode key = Input.ToKeyCode(name);
            if (key == KeyCode.None) Input.SetButton(name, true); else Input.SetKey(key, true);
            Engine.Step(Program.Frame);
            if (key == KeyCode.None) Input.SetButton(name, false); else Input.SetKey(key, false);
            Engine.Step(Program.Frame);
        }

        public static void Click(string name)
        {
            GameObject target = Find(name);
            MoveTo(target);
            PointerEventData data = Data(target);
            Input.SetKey(KeyCode.Mouse0, true);
            EventSystem.Execute<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Engine.Step(Program.Frame);
            Input.SetKey(KeyCode.Mouse0, false);
            EventSystem.Execute<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            EventSystem.Execute<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            Engine.Step(Program.Frame);
        }

        /// <summary>Press on the first, move over the second, (rub over it for the seconds given,) release there.</summary>
        public static void Drag(string from, string to, float seconds = 0f)
        {
            GameObject source = Find(from), target = Find(to);
            MoveTo(source);
            PointerEventData data = Data(source);
            data.pointerDrag = source;
            Input.SetKey(KeyCode.Mouse0, true);
            EventSystem.Execute<IPointerDownHandler>(source, h => h.OnPointerDown(data));
            Engine.Step(Program.Frame);
            data.dragging = true;
            EventSystem.Execute<IBeginDragHandler>(source, h => h.OnBeginDrag(data));
            Vector2 start = ScreenPosition(source), end = ScreenPosition(target);
            const int steps = 20;
            void Move(Vector2 p)
            {
                data.delta = p - data.position;
                data.position = p;
                Input.mousePosition = p;
                EventSystem.Execute<IDragHandler>(source, h => h.OnDrag(data));
                Engine.Step(Program.Frame);
            }
            for (int i = 1; i <= steps; i++) Move(Vector2.Lerp(start, end, (float)i / steps));
            for (int i = 1; i <= seconds / Program.Frame; i++) Move(end + new Vector2(Mathf.Cos(i * 0.5f), Mathf.Sin(i * 0.5f)) * 8f);
            Hover(target, data);
            Input.SetKey(KeyCode.Mouse0, false);
            if (IsUI(target)) EventSystem.Execute<IDropHandler>(target, h => h.OnDrop(data));
            data.dragging = false;
            EventSystem.Execute<IEndDragHandler>(source, h => h.OnEndDrag(data));
            EventSystem.Execute<IPointerUpHandler>(source, h => h.OnPointerUp(data));
            Engine.Step(Program.Frame);
        }

        /// <summary>
        /// The active object of that name (or path, parent/child), first in the hierarchy's order; else the first
        /// text showing those words (as the options that a dropdown makes, all of one name).
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (bool byText in new[] { false, true })
                foreach (GameObject root in Engine.RootObjects().Where(r => r.activeInHierarchy))
                {
                    GameObject found = Find(root.transform, name, byText);
                    if (found != null) return found;
                }
            throw new ArgumentException("No active object named " + name);
        }

        private static GameObject Find(Transform t, string name, bool byText)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (byText ? t.GetComponent<TMP_Text>() is TMP_Text label && label.enabled && label.GetParsedText() == name
                : t.name == name || (name.Contains('/') && t.parent != null && t.parent.Find(name.Substring(name.IndexOf('/') + 1)) == t && t.parent.name == name.Split('/')[0]))
                return t.gameObject;
            foreach (Transform child in t)
            {
                GameObject found = Find(child, name, byText);
                if (found != null) return found;
            }
            return null;
        }

        private static bool IsUI(GameObject go) => go.transform is RectTransform;

        /// <summary>UI positions are canvas pixels from the screen's centre; world positions go through the main camera.</summary>
        public static Vector2 ScreenPosition(GameObject go)
        {
            if (IsUI(go)) return new Vector2(Screen.width / 2f, Screen.height / 2f) + (Vector2)go.transform.position;
            Collider2D collider = go.GetComponent<Collider2D>();
            Vector3 world = collider != null ? collider.bounds.center : go.transform.position;
            return Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(world) : (Vector2)world;
        }

        private static PointerEventData Data(GameObject target) =>
            new PointerEventData(EventSystem.current) { position = ScreenPosition(target), pointerEnter = target, pointerPress = target };

        private static void MoveTo(GameObject target)
        {
            Input.mousePosition = ScreenPosition(target);
            Hover(target, Data(target));
        }

        private static void Hover(GameObject target, PointerEventData data)
        {
            Input.mousePosition = ScreenPosition(target);
            if (hovered == target) return;
            if (hovered != null) EventSystem.Execute<IPointerExitHandler>(hovered, h => h.OnPointerExit(data));
            hovered = target;
            if (IsUI(target)) EventSystem.Execute<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
        }
    }
}
