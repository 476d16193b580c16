/*
 * Shows a newly taken photo in an envelope overlay. SetReferences must run first, to load the two
 * envelope sprites that all instances share. ReceivePhoto builds a sprite from the screenshot,
 * shows the overlay, triggers the enter animation and blocks raycasts elsewhere. It then starts a
 * coroutine that flashes, randomises the photo shader, opens the envelope after 0.75 s, and 0.25 s
 * later lets a click on the blocking canvas or the exit button call DiscardPhoto. DiscardPhoto
 * undoes these steps.
 */
using System.Collections;
using DG.Tweening;
using Inventory.Items.CameraItem;
using Managers;
using Tools.Capture;
using UI.Button;
using UnityEngine;
using UnityEngine.UI;
using Sequence = DG.Tweening.Sequence;

namespace Inventory.Items.CameraItem
{
    public class PhotoController : MonoBehaviour
    {
        /// <summary>
        /// White with zero alpha. The flash fades back to this colour, so it stays invisible
        /// between photos.
        /// </summary>
        private static readonly Color BaseColor = new(1, 1, 1, 0);
        private static readonly int Enter = Animator.StringToHash("enter");
        private static readonly int Opening = Animator.StringToHash("opening");
        private static readonly int Reset = Animator.StringToHash("reset");
        
        private static readonly int ShaderStartTimeID = Shader.PropertyToID("_StartTime");
        private static readonly int ShaderOffsetID = Shader.PropertyToID("_Offset");
        private static readonly int ShaderContrastID = Shader.PropertyToID("_Contrast");
        private static readonly int ShaderScaleID = Shader.PropertyToID("_Scale");

        [SerializeField] private Image photo;
        [SerializeField] private Image envelopeForeground;
        [SerializeField] private Image envelopeBackground;
        [SerializeField] private Image flash;
        [SerializeField] private Animator animator;
        [SerializeField] private Animator envelopeContentAnimator;
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private ButtonController exitButton;

        private Coroutine envelopeOpeningCoroutine;
        private Sequence flashSequence;

        /// <summary>
        /// Static, so shared by every instance and null until SetReferences has run.
        /// </summary>
        private static Sprite envelopeForegroundClosed;
        private static Sprite envelopeForegroundOpened;

        public bool IsActive { get; private set; }

        private void Awake()
        {
            canvasGroup.alpha = 0;
            IsActive = false;
        }

        public static void SetReferences()
        {
            envelopeForegroundClosed = AssetsManager.Sprites["EnvelopeForegroundClosed"];
            envelopeForegroundOpened = AssetsManager.Sprites["EnvelopeForegroundOpened"];
        }

        /// <summary>
        /// Alpha, interactivity and raycast blocking change together, so a hidden overlay neither
        /// shows nor catches clicks.
        /// </summary>
        private void EnableCanvasGroup(bool toEnable)
        {
            canvasGroup.alpha = toEnable ? 1 : 0;
            canvasGroup.interactable = toEnable;
            canvasGroup.blocksRaycasts = toEnable;
        }

        public void ReceivePhoto(ScreenshotInfo screenshotInfo)
        {
            IsActive = true;
            envelopeForeground.sprite = envelopeForegroundClosed;
            envelopeBackground.enabled = false;
            // The rect covers the whole texture with the pivot at its centre; for example, a
            // 1920x1080 capture gives a 1920x1080 sprite.
            photo.sprite = Sprite.Create(screenshotInfo.InGameTexture,
                new Rect(0, 0, screenshotInfo.InGameTexture.width, screenshotInfo.InGameTexture.height),
                new Vector2(.5f, .5f));
            EnableCanvasGroup(true);
            animator.SetTrigger(Enter);
            GameManager.UIController.RaycastBlockCanvasController.StartBlockingRaycasts(false);
            envelopeOpeningCoroutine = StartCoroutine(DoEnvelopeAnimation());
        }

        private IEnumerator DoEnvelopeAnimation()
        {
            Flash();
            InitializePhotoShader();
            yield return new WaitForSeconds(.75f);
            envelopeForeground.sprite = envelopeForegroundOpened;
            envelopeBackground.enabled = true;
            envelopeContentAnimator.SetTrigger(Opening);
            yield return new WaitForSeconds(.25f);
            // Discard handlers are attached only after both waits, so clicks in the first second
            // cannot dismiss the photo.
            GameManager.UIController.RaycastBlockCanvasController.OnClickOnRaycastCanvas += DiscardPhoto;
            exitButton.OnClick += DiscardPhoto;
        }

        /// <summary>
        /// Resets both animators, hides the overlay, ends the raycast block and detaches both click
        /// sources. A later click then does nothing until the next photo has opened.
        /// </summary>
        private void DiscardPhoto()
        {
            IsActive = false;

            if (envelopeOpeningCoroutine != null)
                StopCoroutine(envelopeOpeningCoroutine);
            animator.SetTrigger(Reset);
            envelopeContentAnimator.SetTrigger(Reset);
            EnableCanvasGroup(false);
            GameManager.UIController.RaycastBlockCanvasController.EndBlockingRaycasts(false);
            GameManager.UIController.RaycastBlockCanvasController.OnClickOnRaycastCanvas -= DiscardPhoto;
            exitButton.OnClick -= DiscardPhoto;
        }

        private void OnDestroy()
        {
            if (GameManager.UIController != null
                && GameManager.UIController.RaycastBlockCanvasController != null)
                GameManager.UIController.RaycastBlockCanvasController.OnClickOnRaycastCanvas -= DiscardPhoto;
            exitButton.OnClick -= DiscardPhoto;
        }

        /// <summary>
        /// Kills any running flash first, so two sequences never write the colour at once. The
        /// flash then tweens to opaque white in 0.2 s with InQuart and back to BaseColor in 0.8 s
        /// with OutQuart, 1 s in total.
        /// </summary>
        private void Flash()
        {
            if (flashSequence != null)
                flashSequence.Kill();

            flashSequence = DOTween.Sequence();

            flashSequence
                .Append(DOTween.To(() => flash.color, UpdateFlashColor, Color.white, .2f).SetEase(Ease.InQuart));
            flashSequence.Append(DOTween.To(() => flash.color, UpdateFlashColor, BaseColor, .8f).SetEase(Ease.OutQuart));
        }

        private void UpdateFlashColor(Color newColor)
        {
            flash.color = newColor;
        }

        private void InitializePhotoShader()
        {
            // Copies the material, so the random values below change only this Image and not
            // others that share the original; each photo makes a new copy.
            photo.material = new Material(photo.material);
            photo.material.SetFloat(ShaderStartTimeID, Time.time);

            // Random ranges: offset from -100 to 100 on each axis, contrast from 1 to 4, scale
            // from 10 to 25.
            Vector2 offset = new(Random.Range(-100f, 100f), Random.Range(-100f, 100f));
            photo.material.SetVector(ShaderOffsetID, offset);

            float contrast = Random.Range(1f, 4f);
            photo.material.SetFloat(ShaderContrastID, contrast);

            float scale = Random.Range(10f, 25f);
            photo.material.SetFloat(ShaderScaleID, scale);
        }
    }
}
