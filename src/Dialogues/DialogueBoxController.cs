/*
 * Gives other code access to the dialogue box's text and its writable zone, click prompt and name
 * tag controllers. It also tweens the box's right edge between a shown width and a hidden width.
 */
using DG.Tweening;
using TMPro;
using Tools;
using UnityEngine;

namespace Dialogues
{
   public class DialogueBoxController : MonoBehaviour
   {
      [SerializeField] private TextMeshProUGUI dialogueBoxText;
      [SerializeField] private DialogueWritableZoneController dialogueWritableZoneController;
      [SerializeField] private DialogueClickPromptController dialogueClickPromptController;
      [SerializeField] private DialogueNameTagController dialogueNameTagController;
      [SerializeField] private RectTransform boxRect;

      private Tweener widthTweener;

      public TextMeshProUGUI DialogueBoxText => dialogueBoxText;
      public DialogueWritableZoneController DialogueWritableZoneController => dialogueWritableZoneController;
      public DialogueClickPromptController DialogueClickPromptController => dialogueClickPromptController;
      public DialogueNameTagController DialogueNameTagController => dialogueNameTagController;

      public void ChangeWidthForBox(bool showBox)
      {
         // Kills any running width tween first, so a repeated call mid-animation does not leave
         // two tweens driving the box.
         widthTweener?.Kill();
         // Starts from -offsetMax.x and moves to 332.61 when showing or 35.2 when hiding, over 0.5
         // seconds.
         widthTweener = DOTween.To(() => -boxRect.offsetMax.x,
            x => boxRect.SetRight(x),
            showBox ? 332.61f : 35.2f,
            0.5f);
      }
   }
}
