/*
 * Declares one callback that receives a GameObject when an item drop is notified.
 */
using UnityEngine;

namespace Inventory.DragAndDrop
{
    public interface IItemDropHandlerReferer
    {
        public void NotifyItemDrop(GameObject gameObject);
    }
}
