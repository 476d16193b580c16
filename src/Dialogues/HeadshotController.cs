/*
 * Drives the dialogue headshot: the sprite, the prop objects (finger, hashtag and hands) and the
 * head animator parameters for each emotion. It swaps the head animator controller when the
 * character changes, and an anchor animator moves the headshot away or back.
 * ChangeHeadshotWithNextWaiter applies an emotion now and opens a wait window. During that window
 * the first ChangeHeadshotAsync is held back in a coroutine until the timer runs out. A later
 * request stops the held one and applies itself at once. ResetHeadshot turns off the props of the
 * last animated character.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Dialogues.Characters;
using Managers;

namespace Dialogues
{
    public class HeadshotController : MonoBehaviour
    {
        private static readonly int IsAngry = Animator.StringToHash("isAngry");
        private static readonly int IsLaughing = Animator.StringToHash("isLaughing");
        private static readonly int IsAway = Animator.StringToHash("isAway");
        /// <summary>
        /// Used both on the head animator, to leave the laughing state, and on the anchor animator,
        /// to bring the headshot back.
        /// </summary>
        private static readonly int Reset = Animator.StringToHash("reset");
        
        [SerializeField] private Image headshot;
        [SerializeField] private GameObject bossyFinger;
        [SerializeField] private GameObject angryHashtag;
        [SerializeField] private GameObject laughHand;
        [SerializeField] private GameObject heyHand;
        [SerializeField] private Animator headAnimator;
        [SerializeField] private Animator anchorAnimator;

        /// <summary>
        /// Set only by ChangeHeadshotAnimator, not by ChangeHeadshot, so ResetHeadshot clears props
        /// for the character whose animator was last loaded.
        /// </summary>
        private Character? lastCharacter;
        /// <summary>
        /// Seconds left in the wait window; only the held-back coroutine lowers it, so the window
        /// does not shrink until the first async request arrives.
        /// </summary>
        private float waitTimer;
        private IEnumerator headshotChangeEnumerator;
        /// <summary>
        /// True once a request has been held back in the current window; later requests then apply
        /// immediately.
        /// </summary>
        private bool alreadyReceivedAsyncHeadshotChangeRequest;

        /// Core methods ///

        private void Awake()
        {
            lastCharacter = null;
            waitTimer = 0;
            headshotChangeEnumerator = null;
            alreadyReceivedAsyncHeadshotChangeRequest = false;
        }
        
        public void ChangeHeadshotAnimator(Character character)
        {
            if (!lastCharacter.HasValue || lastCharacter.Value != character)
            {
                // The controller is only reassigned when the character changes, not on every line.
                headAnimator.runtimeAnimatorController = AssetsManager.HeadshotAnimators[character];
                lastCharacter = character;
            }
        }
        
        public void ChangeHeadshotWithNextWaiter(CharacterEmotion characterEmotion, float timeToWait)
        {
            // The flag reset lets the next async request start a delayed change again; one still
            // waiting is dropped, as this change is newer.
            if (headshotChangeEnumerator != null)
            {
                StopCoroutine(headshotChangeEnumerator);
            }

            ChangeHeadshot(characterEmotion);
            alreadyReceivedAsyncHeadshotChangeRequest = false;
            waitTimer = timeToWait;
        }

        public void ChangeHeadshotAsync(CharacterEmotion characterEmotion)
        {
            // Example: after a 1.5 s waiter, the first request starts the countdown and its
            // emotion appears about 1.5 s later, counted from this call rather than from the
            // waiter.
            if (waitTimer > 0)
            {
                if (headshotChangeEnumerator != null)
                {
                    StopCoroutine(headshotChangeEnumerator);
                }
                
                // The held-back change was stopped just above, so this newer emotion replaces it
                // immediately. Because that coroutine no longer runs, waitTimer stays above zero
                // and every later request also takes this path until the next waiter.
                if (alreadyReceivedAsyncHeadshotChangeRequest)
                {
                    ChangeHeadshot(characterEmotion);
                    return;
                }

                headshotChangeEnumerator = ChangeHeadshotEnumerator(characterEmotion);
                StartCoroutine(headshotChangeEnumerator);
                alreadyReceivedAsyncHeadshotChangeRequest = true;
            }
            else
            {
                ChangeHeadshot(characterEmotion);
            }
        }

        private IEnumerator ChangeHeadshotEnumerator(CharacterEmotion characterEmotion)
        {
            // One frame's deltaTime is removed per pass; 1.5 s at 60 fps is about 90 frames.
            while (waitTimer > 0)
            {
                waitTimer -= Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            ChangeHeadshot(characterEmotion);
        }
        
        private void ChangeHeadshot(CharacterEmotion characterEmotion)
        {
            // Paquerette owns the finger, hashtag and hey hand, and Opheline owns the laugh hand;
            // each branch turns off the other character's props. Any other character only changes
            // the sprite.
            if (characterEmotion.Character == Character.Paquerette)
            {
                bossyFinger.SetActive(characterEmotion.TriggersBossyFinger);
                angryHashtag.SetActive(characterEmotion.TriggersAngryHashtag);
                headAnimator.SetBool(IsAngry, characterEmotion.TriggersAngryHashtag);
                heyHand.SetActive(characterEmotion.TriggersHeyHand);
                
                laughHand.SetActive(false);
            }
            else if (characterEmotion.Character == Character.Opheline)
            {
                bossyFinger.SetActive(false);
                angryHashtag.SetActive(false);
                heyHand.SetActive(false);
                
                laughHand.SetActive(characterEmotion.TriggersLaughing);
                // The laugh trigger fires every time a laughing emotion is applied; otherwise the
                // animator is only reset if it is in the laughing state.
                if (characterEmotion.TriggersLaughing)
                {
                    headAnimator.SetTrigger(IsLaughing);
                }
                else
                {
                    ResetLaughing();
                }
            }

            headshot.sprite = characterEmotion.Sprite;
        }

        public void PutHeadshotAway(bool toAway)
        {
            // true fires the away trigger; false fires reset to bring the headshot back.
            anchorAnimator.SetTrigger(toAway ? IsAway : Reset);
        }

        public void ResetHeadshot()
        {
            // Nothing is cleared before any animator has been loaded.
            if (lastCharacter.HasValue)
            {
                if (lastCharacter == Character.Paquerette)
                {
                    bossyFinger.SetActive(false);
                    angryHashtag.SetActive(false);
                    heyHand.SetActive(false);
                    
                    headAnimator.SetBool(IsAngry, false);
                }
                else if (lastCharacter == Character.Opheline)
                {
                    laughHand.SetActive(false);
                    
                    ResetLaughing();
                }
            }
        }
        
        private void ResetLaughing()
        {
            // Reset is only triggered while layer 0 plays the laughing state, so no unused trigger
            // is left set on the head animator.
            if (headAnimator.GetCurrentAnimatorStateInfo(0).IsName("OphelineHeadshotLaughing"))
            {
                headAnimator.SetTrigger(Reset);
            }
        }
    }
}
