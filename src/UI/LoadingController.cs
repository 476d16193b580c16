/*
 * Animates a localized loading label while the object is enabled, cycling three, one and two
 * trailing dots every 0.3 seconds. The base word is refreshed from the UI strings dictionary on
 * Awake and on each locale change. The running loop picks up the new word at its next step.
 */
using System.Collections;
using Localization;
using Managers;
using TMPro;
using UnityEngine;

namespace UI
{
    public class LoadingController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textComponent;
        
        private string loadingString = "Loading";

        private Coroutine coroutine;
        
        private void Awake()
        {
            HandleLocaleChange();
            
            LocalizationManager.OnLocaleChange += HandleLocaleChange;
        }

        private void HandleLocaleChange()
        {
            // If the dictionary is not loaded or lacks the key, the previous string stays,
            // starting from the default "Loading".
            if (AssetsManager.UIStringsDictionary != null &&
                AssetsManager.UIStringsDictionary.ContainsKey("loading"))
            {
                loadingString = AssetsManager.UIStringsDictionary["loading"];
            }
        }

        private void OnEnable()
        {
            // Started by method name. The handle is kept so OnDisable can stop this loop, and each
            // later OnEnable starts a new one.
            coroutine = StartCoroutine("LoopLoadingText");
        }
        
        private void OnDisable()
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
        }

        private IEnumerator LoopLoadingText()
        {
            while (true)
            {
                textComponent.text = loadingString + "...";
                yield return new WaitForSeconds(0.3f);
                textComponent.text = loadingString + ".";
                yield return new WaitForSeconds(0.3f);
                textComponent.text = loadingString + "..";
                yield return new WaitForSeconds(0.3f);
            }
        }

        private void OnDestroy()
        {
            StopCoroutine(coroutine);
            LocalizationManager.OnLocaleChange -= HandleLocaleChange;
        }
    }
}
