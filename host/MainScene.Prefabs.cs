using Orders;
using Orders.Checklist;
using Shop;
using TMPro;
using UI.Button;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The prefabs that the main scene's scripts instantiate, registered under "Prefabs" by GameAssets.Main.</summary>
    public static partial class MainScene
    {
        /// <summary>A cage out of sight, where an order's picture is taken of a bunny (or item) made for it.</summary>
        internal static GameObject OrderCagePrefab() => Make.Prefab("OrderCage", root => BuildCage(root, "OrderCage"));

        /// <summary>An order's note on the orders' screen: a click on it selects the order.</summary>
        internal static GameObject OrderNotePrefab() => Make.Prefab("OrderNote", root =>
        {
            ((RectTransform)root.transform).sizeDelta = new Vector2(400f, 500f);
            root.AddComponent<Image>().sprite = Make.Sprite("OrderNote");
            NoteParts<InteractiveOrderNoteController>(root, "").Set("arrow", Arrow("OrderNoteArrow", root.transform, 0f, 280f));
        }, true);

        /// <summary>One requirement of an order in a checklist: its words, and the box ticked once a bunny meets it.</summary>
        internal static GameObject ChecklistPointPrefab() => Make.Prefab("ChecklistPoint", root =>
        {
            ((RectTransform)root.transform).sizeDelta = new Vector2(400f, 60f);
            GameObject box = Make.Image("ChecklistCheckbox", root.transform, -170f, 0f, 40f, 40f).gameObject;
            // The tick stands apart from the box, which the checklists hide: a met requirement is ticked all the same.
            GameObject tick = Make.Image("ChecklistTick", root.transform, -170f, 0f, 40f, 40f).gameObject;
            Make.Add<ChecklistPointController>(root, "animator", Animator(root, "ChecklistPointAnimator"),
                "textBox", Make.Text("ChecklistText", root.transform, "", 30f, 0f), "checkbox", box, "checkboxTick", tick);
        }, true);

        internal static GameObject ChecklistLinePrefab() => Make.Prefab("ChecklistLine", root =>
        {
            ((RectTransform)root.transform).sizeDelta = new Vector2(4f, 30f);
            root.AddComponent<Image>().sprite = Make.Sprite("ChecklistLine");
        }, true);

        /// <summary>An item on a shop's shelf: its picture, its price, and the background that grows under the pointer.</summary>
        internal static GameObject ShopItemPrefab() => Make.Prefab("ShopItem", root =>
        {
            ((RectTransform)root.transform).sizeDelta = new Vector2(200f, 200f);
            Image selection = Make.Image("ShopItemSelection", root.transform, 0f, 0f, 200f, 200f);
            selection.transform.localScale = Vector3.zero;
            GameObject tag = Make.Ui("ShopItemPriceTag", root.transform, 0f, -90f, 120f, 40f);
            TextMeshProUGUI price = Make.Text("ShopItemPrice", tag.transform, "", 20f, 0f);
            Make.Add<ShopItemController>(root, "priceTag", price, "priceTagController", Make.Add<ShopPriceTagController>(tag,
                    "coinImage", Make.Image("ShopItemCoin", tag.transform, -40f, 0f, 30f, 30f), "priceTag", price),
                "itemImage", Make.Image("ShopItemPicture", root.transform, 0f, 10f, 150f, 150f),
                "selectionBackgroundTransform", selection.transform, "selectionBackgroundImage", selection,
                "baseBackgroundColor", new Color(1f, 0.9f, 0.6f), "unavailableBackgroundColor", new Color(0.6f, 0.6f, 0.6f));
        }, true);

        /// <summary>The curtain that closes the demo before the menu comes back.</summary>
        internal static GameObject ClosingCanvasPrefab() => Make.Prefab("ClosingCanvas", root =>
        {
            Make.Add<Canvas>(root, "renderMode", RenderMode.ScreenSpaceCamera, "sortingOrder", 200);
            Make.Image("ClosingCurtain", root.transform, 0f, 0f, 1920f, 1080f);
        }, true);
    }
}
