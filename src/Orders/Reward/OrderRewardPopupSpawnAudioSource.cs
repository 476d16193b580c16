/*
 * Plays this component's audio source 0.2 seconds after the linked reward popup raises OnSpawn,
 * which the popup does each time it displays a reward.
 */
using Audio.SourceControl;
using UnityEngine;

namespace Orders.Reward
{
    public class OrderRewardPopupSpawnAudioSource : AudioSourceController
    {
        [SerializeField] private OrderRewardPopupController orderRewardPopupController;

        private void Awake()
        {
            orderRewardPopupController.OnSpawn += HandleSpawn;
        }

        private void HandleSpawn()
        {
            AudioSource.PlayDelayed(.2f);
        }

        private void OnDestroy()
        {
            orderRewardPopupController.OnSpawn -= HandleSpawn;
        }
    }
}
