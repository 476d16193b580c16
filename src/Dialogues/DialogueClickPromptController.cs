/*
 * Shows a "." / ".." / "..." label that advances every 0.2 seconds, so a full cycle takes 0.6
 * seconds. DisplayClickPrompt starts the looping coroutine and keeps its handle, and
 * HideClickPrompt stops it and blanks the text. Awake also blanks the text at startup.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace Dialogues
{
   [RequireComponent(typeof(TextMeshProUGUI))]
   public class DialogueClickPromptController : MonoBehaviour
   {
      private TextMeshProUGUI clickPrompt;
      private Coroutine loopCoroutine;
      private const string EmptyString = "";
      private const string OneDotString = ".";
      private const string TwoDotsString = "..";
      private const string ThreeDotsString = "...";

      private void Awake()
      {
         loopCoroutine = null;
         clickPrompt = GetComponent<TextMeshProUGUI>();
         clickPrompt.text = EmptyString;
      }

      public void DisplayClickPrompt()
      {
         // Each call starts another loop and replaces the stored handle, and HideClickPrompt stops
         // only the loop held in that handle, so pair each display with a hide.
         loopCoroutine = StartCoroutine(LoopClickPromptDots());
      }

      private IEnumerator LoopClickPromptDots()
      {
         while (true)
         {
            clickPrompt.text = OneDotString;
            yield return new WaitForSeconds(0.2f);
            clickPrompt.text = TwoDotsString;
            yield return new WaitForSeconds(0.2f);
            clickPrompt.text = ThreeDotsString;
            yield return new WaitForSeconds(0.2f);
         }
      }

      public void HideClickPrompt()
      {
         // The handle is null when DisplayClickPrompt was never called, and then only the text is
         // cleared.
         if (loopCoroutine != null)
         {
            StopCoroutine(loopCoroutine);
         }
         clickPrompt.text = EmptyString;
      }
   }
}
