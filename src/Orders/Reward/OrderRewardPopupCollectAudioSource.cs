/*
 * Plays a randomly picked clip from this controller's clips each time the linked reward popup
 * raises OnRewardCollect, which happens when its collect button is clicked.
 */
using Audio.SourceControl;
using UnityEngine;

namespace Orders.Reward
{
    public class OrderRewardPopupCollectAudioSource : MultipleClipsAudioSourceController
    {
        [SerializeField] private OrderRewardPopupController orderRewardPopupController;

        private void Awake()
        {
            orderRewardPopupController.OnRewardCollect += HandleCollection;
        }

        private void HandleCollection()
        {
            AudioSource.clip = PickRandomAudioClip(false);
            AudioSource.Play();
        }

        private void OnDestroy()
        {
            orderRewardPopupController.OnRewardCollect -= HandleCollection;
        }
    }
}
