/*
 * Attaches a click handler to each of the two sharing buttons on Awake and detaches both on
 * destroy, so the buttons no longer call into this component once it is gone.
 */
using Managers;
using UI.Button;
using UnityEngine;

namespace Inventory.Items.CameraItem
{
    public class PhotoSharingController : MonoBehaviour
    {
        [SerializeField] private ButtonController facebookButton;
        [SerializeField] private ButtonController twitterButton;

        private void Awake()
        {
            facebookButton.OnClick += HandleFacebookButtonClick;
            twitterButton.OnClick += HandleTwitterButtonClick;
        }

        private void HandleFacebookButtonClick()
        {
        }

        private void HandleTwitterButtonClick()
        {
        }
        
        private void OnDestroy()
        {
            facebookButton.OnClick -= HandleFacebookButtonClick;
            twitterButton.OnClick -= HandleTwitterButtonClick;
        }
    }
}
