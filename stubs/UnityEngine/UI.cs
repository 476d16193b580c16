// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: graphics keep their colour and sprite, a slider
// keeps its value and tells its listeners, layout groups place their children, and the pointer handler interfaces
// receive the pointer events that the host's clicks send (EventSystem.Execute runs a handler on the object or its
// nearest parent that has one, and logs what a handler throws).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>Runs the handler of type T on the object, or on its nearest parent that has one; returns that object.</summary>
        public static GameObject Execute<T>(GameObject target, Action<T> handler) where T : IEventSystemHandler
        {
            for (Transform t = target?.transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) return null;
                T[] found = Array.FindAll(t.gameObject.GetComponents<T>(), h => !(h is Behaviour b) || b.enabled);
                if (found.Length == 0) continue;
                foreach (T h in found)
                {
                    // As the engine's event system: a handler's exception is logged and the others still run.
                    try { handler(h); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return t.gameObject;
            }
            return null;
        }
    }

    public abstract class BaseRaycaster : UIBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public virtual Material material { get; set; }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        /// <summary>Selects it in the event system, where nothing here reads the selection.</summary>
        public void Select() { }
    }

    /// <summary>
    /// A horizontal slider: a press or a drag sets the value from the pointer's place along the handle's parent
    /// (the slider itself by default), a press on the handle keeps its offset, and the handle follows the value.
    /// </summary>
    public class Slider : Selectable, IPointerDownHandler, IDragHandler
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        private float valueField;
        private RectTransform handle;
        private float offset;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public RectTransform handleRect { get => handle; set { handle = value; UpdateVisuals(); } }
        public float value
        {
            get => valueField;
            set
            {
                if (value == valueField) return;
                valueField = value;
                UpdateVisuals();
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            offset = 0f;
            if (handle != null && Mathf.Abs(eventData.position.x - ScreenX(handle)) <= handle.sizeDelta.x / 2f
                && Mathf.Abs(eventData.position.y - ScreenY(handle)) <= handle.sizeDelta.y / 2f)
                offset = eventData.position.x - ScreenX(handle);
            else
                OnDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            RectTransform area = Area;
            value = Mathf.Clamp01((eventData.position.x - offset - ScreenX(area)) / area.sizeDelta.x + 0.5f);
        }

        private RectTransform Area => handle != null && handle.parent is RectTransform parent ? parent : (RectTransform)transform;
        // UI positions are canvas pixels from the screen's centre, as the host places them.
        private static float ScreenX(Transform t) => Screen.width / 2f + t.position.x;
        private static float ScreenY(Transform t) => Screen.height / 2f + t.position.y;

        private void UpdateVisuals()
        {
            if (handle == null) return;
            handle.localPosition = new Vector3((value - 0.5f) * Area.sizeDelta.x, handle.localPosition.y, handle.localPosition.z);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
    }

    /// <summary>
    /// Lays its active children out each frame, as the engine's layout does: in a row (or a column, top down), each
    /// its own width (height) and the spacing apart, the whole centred on the group.
    /// </summary>
    public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        public float spacing { get; set; }
        protected abstract bool vertical { get; }

        private void LateUpdate()
        {
            var children = new List<RectTransform>();
            foreach (Transform child in transform) if (child.gameObject.activeInHierarchy && child is RectTransform rect) children.Add(rect);
            float length = -spacing;
            foreach (RectTransform child in children) length += Size(child) + spacing;
            float at = -length / 2f;
            foreach (RectTransform child in children)
            {
                float centre = at + Size(child) / 2f;
                child.localPosition = vertical ? new Vector3(0f, -centre, child.localPosition.z) : new Vector3(centre, 0f, child.localPosition.z);
                at += Size(child) + spacing;
            }
        }

        private float Size(RectTransform child) => vertical ? child.sizeDelta.y : child.sizeDelta.x;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override bool vertical => false;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override bool vertical => true;
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }

    public class CanvasScaler : UIBehaviour
    {
    }
}
