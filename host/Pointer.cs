using System;
using System.Collections.Generic;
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

        /// <summary>Moves the pointer over the object (no button), for a frame.</summary>
        public static void MoveOver(string name)
        {
            MoveTo(Find(name));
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
        /// The active object of that name (or path, parent/child), first in the hierarchy's order, or the Nth with
        /// NAME#N (one of several alike, as the bunnies of a cage); else the first text showing those words (as the
        /// options that a dropdown makes, all of one name).
        /// </summary>
        public static GameObject Find(string name)
        {
            int mark = name.LastIndexOf('#'), index = 1;
            if (mark > 0 && int.TryParse(name.Substring(mark + 1), out int n))
            {
                index = n;
                name = name.Substring(0, mark);
            }
            foreach (bool byText in new[] { false, true })
            {
                GameObject found = Engine.RootObjects().Where(r => r.activeInHierarchy)
                    .SelectMany(r => Matches(r.transform, name, byText)).Skip(index - 1).FirstOrDefault();
                if (found != null) return found;
            }
            throw new ArgumentException("No active object named " + name + (index > 1 ? " #" + index : ""));
        }

        private static IEnumerable<GameObject> Matches(Transform t, string name, bool byText)
        {
            if (!t.gameObject.activeInHierarchy) yield break;
            if (byText ? t.GetComponent<TMP_Text>() is TMP_Text label && label.enabled && label.GetParsedText() == name
                : t.name == name || (t.parent != null && name == t.parent.name + "/" + t.name))
                yield return t.gameObject;
            foreach (Transform child in t)
                foreach (GameObject found in Matches(child, name, byText)) yield return found;
        }

        private static bool IsUI(GameObject go) => go.transform is RectTransform;

        /// <summary>Whether the object is UI on a canvas that stands in the world (a cage's gauges), not on the screen.</summary>
        public static bool InWorld(GameObject go) => RootCanvas(go.transform) is Canvas canvas && canvas.renderMode == RenderMode.WorldSpace;

        /// <summary>The outermost canvas the object is on (a nested canvas takes its place and mode from it).</summary>
        public static Canvas RootCanvas(Transform t)
        {
            Canvas root = null;
            for (; t != null; t = t.parent) root = t.GetComponent<Canvas>() ?? root;
            return root;
        }

        /// <summary>
        /// Screen UI positions are canvas pixels from the screen's centre; world positions (UI on a world canvas
        /// too) go through the main camera.
        /// </summary>
        public static Vector2 ScreenPosition(GameObject go)
        {
            if (IsUI(go) && !InWorld(go)) return new Vector2(Screen.width / 2f, Screen.height / 2f) + (Vector2)go.transform.position;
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
