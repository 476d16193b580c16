using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The player's keyboard and mouse: keys pressed for a frame, and clicks and drags on named objects. The pointer
    /// goes to the object's place (over a world object's collider) and the UI that takes the pointer there, the top-most,
    /// gets the pointer events (enter, down, up, click; begin drag, drag, drop, end drag), as the engine's raycasters
    /// find it; the game's own input code sees the button go down and up there.
    /// </summary>
    public static class Pointer
    {
        /// <summary>What lies under the pointer, the top-most first, and each parent up to its root, as the last pointer enter reached them.</summary>
        private static readonly List<GameObject> hovered = new List<GameObject>();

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
            GameObject target = MoveTo(name);
            PointerEventData data = Data();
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
            MoveTo(name);
            Engine.Step(Program.Frame);
        }

        /// <summary>Press on the first, move over the second, (rub over it for the seconds given,) release there.</summary>
        public static void Drag(string from, string to, float seconds = 0f)
        {
            GameObject target = Find(to);
            GameObject source = MoveTo(from);
            PointerEventData data = Data();
            Input.SetKey(KeyCode.Mouse0, true);
            EventSystem.Execute<IPointerDownHandler>(source, h => h.OnPointerDown(data));
            Engine.Step(Program.Frame);
            EventSystem.Execute<IBeginDragHandler>(source, h => h.OnBeginDrag(data));
            Vector2 start = data.position, end = ScreenPosition(target);
            const int steps = 20;
            void Move(Vector2 p)
            {
                data.position = p;
                Input.mousePosition = p;
                EventSystem.Execute<IDragHandler>(source, h => h.OnDrag(data));
                Engine.Step(Program.Frame);
            }
            for (int i = 1; i <= steps; i++) Move(Vector2.Lerp(start, end, (float)i / steps));
            for (int i = 1; i <= seconds / Program.Frame; i++) Move(end + new Vector2(Mathf.Cos(i * 0.5f), Mathf.Sin(i * 0.5f)) * 8f);
            GameObject drop = Aim(to, target, end);
            Input.SetKey(KeyCode.Mouse0, false);
            EventSystem.Execute<IDropHandler>(drop, h => h.OnDrop(data));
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

        private static PointerEventData Data() => new PointerEventData(EventSystem.current) { position = Input.mousePosition };

        /// <summary>Moves the pointer onto the named object; returns what takes the pointer there.</summary>
        private static GameObject MoveTo(string name)
        {
            GameObject named = Find(name);
            return Aim(name, named, ScreenPosition(named));
        }

        /// <summary>
        /// Puts the pointer at the point, sends the pointer exits and enters, and returns the UI object that takes the
        /// pointer there; says so when that is not the named object (nor what it holds), or when UI lies over a world object.
        /// </summary>
        private static GameObject Aim(string name, GameObject named, Vector2 point)
        {
            Input.mousePosition = point;
            GameObject hit = Raycast(point);
            bool lands = IsUI(named) ? hit != null && hit.transform.IsChildOf(named.transform) : hit == null;
            if (!lands)
                Console.WriteLine(hit == null ? "[host] nothing at " + name + " takes the pointer"
                    : "[host] " + name + " lies under " + hit.name + ", which takes the pointer");
            Hover(hit);
            return hit;
        }

        /// <summary>
        /// Pointer exits go to what the pointer has left and enters to what it now lies over: the object hit and each of
        /// its parents, each to its own handlers, as the engine's event system sends them.
        /// </summary>
        private static void Hover(GameObject hit)
        {
            var now = new List<GameObject>();
            for (Transform t = hit != null ? hit.transform : null; t != null; t = t.parent) now.Add(t.gameObject);
            PointerEventData data = Data();
            foreach (GameObject left in hovered.Where(g => g != null && !now.Contains(g)).ToArray())
                foreach (IPointerExitHandler h in Handlers<IPointerExitHandler>(left)) Send(() => h.OnPointerExit(data));
            foreach (GameObject entered in now.Where(g => !hovered.Contains(g)).ToArray())
                foreach (IPointerEnterHandler h in Handlers<IPointerEnterHandler>(entered)) Send(() => h.OnPointerEnter(data));
            hovered.Clear();
            hovered.AddRange(now);
        }

        private static T[] Handlers<T>(GameObject go) => go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();

        private static void Send(Action handler)
        {
            try { handler(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>
        /// The UI object that takes the pointer at a screen point, as the engine's graphic raycasters find it: among the
        /// active graphics with raycastTarget on, on an enabled canvas with an enabled GraphicRaycaster and under no
        /// CanvasGroup that blocks raycasts, whose rect holds the point, the one on the canvas of the highest sorting
        /// order, drawn last (last in the hierarchy); null where none is (the world's colliders lie under the canvases).
        /// A canvas in the world takes the pointer only in the camera's view, on the screen.
        /// </summary>
        private static GameObject Raycast(Vector2 point)
        {
            GameObject top = null;
            bool onScreen = point.x >= 0f && point.y >= 0f && point.x <= Screen.width && point.y <= Screen.height;
            int topOrder = int.MinValue;
            Vector2 world = Camera.main != null ? (Vector2)Camera.main.ScreenToWorldPoint(point) : point;
            void Walk(Transform t, Canvas canvas, int order)
            {
                if (!t.gameObject.activeInHierarchy || t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.blocksRaycasts) return;
                if (t.GetComponent<Canvas>() is Canvas own)
                {
                    if (!own.enabled) return;
                    if (canvas == null || own.overrideSorting) order = own.sortingOrder;
                    canvas = own;
                }
                if (canvas != null && order >= topOrder && (onScreen || !InWorld(t.gameObject)) && t is RectTransform rect && t.GetComponent<Graphic>() is Graphic graphic && graphic.enabled
                    && graphic.raycastTarget && canvas.GetComponent<GraphicRaycaster>() is GraphicRaycaster raycaster && raycaster.enabled)
                {
                    Vector2 size = Vector2.Scale(rect.sizeDelta, t.lossyScale);
                    Vector2 gap = (InWorld(t.gameObject) ? world : point - new Vector2(Screen.width / 2f, Screen.height / 2f))
                        - ((Vector2)t.position + Vector2.Scale(new Vector2(0.5f, 0.5f) - rect.pivot, size));
                    if (Mathf.Abs(gap.x) <= Mathf.Abs(size.x) / 2f && Mathf.Abs(gap.y) <= Mathf.Abs(size.y) / 2f)
                    {
                        top = t.gameObject;
                        topOrder = order;
                    }
                }
                foreach (Transform child in t) Walk(child, canvas, order);
            }
            foreach (GameObject root in Engine.RootObjects()) Walk(root.transform, null, 0);
            return top;
        }
    }
}
