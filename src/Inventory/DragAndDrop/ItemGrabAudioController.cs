/*
 * Each time the referenced ItemHoverHandler raises OnGrab, this sets one randomly picked clip from
 * the inherited list and plays it from the start. It unsubscribes on destroy.
 */
using Audio.SourceControl;
using UnityEngine;

namespace Inventory.DragAndDrop
{
    public class ItemGrabAudioController : MultipleClipsAudioSourceController
    {
        [SerializeField] private ItemHoverHandler itemHoverHandler;

        private void Awake()
        {
            itemHoverHandler.OnGrab += HandleItemGrab;
        }

        private void HandleItemGrab()
        {
            AudioSource.clip = PickRandomAudioClip(false);
            AudioSource.Play();
        }

        private void OnDestroy()
        {
            if (itemHoverHandler != null)
                itemHoverHandler.OnGrab -= HandleItemGrab;
        }
    }
}
