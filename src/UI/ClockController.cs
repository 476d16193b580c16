/*
 * Drives a countdown clock. ResetClock slides the clock in and winds the hand, and then Update
 * counts the remaining time down on each unpaused frame. The hand angle is remaining time times
 * angleRatio, so the hand sweeps one full turn over the countdown. When alertTime seconds remain,
 * the clock starts pulsing in scale. At zero it stops, resets hand and scale, and slides back to
 * its original position. StopTimer and RestartTimer only pause and resume the count.
 */
using DG.Tweening;
using Managers;
using UnityEngine;

namespace UI
{
    public class ClockController : MonoBehaviour
    {
        [SerializeField] private float alertTime = 10f;
        
        private const float TransitionSequenceDuration = 2f;
        private const float StartSequenceDuration = 2f;

        [SerializeField] private RectTransform clockTransform;

        [SerializeField] private Vector2 runningPosition = Vector2.zero;
        private Vector2 originPosition;

        [SerializeField] private RectTransform clockHandTransform;

        private float angleRatio = 1f;
        private float leftTime;

        private bool isClockRunning;
        private bool isAlerting;

        private Sequence startSequence;
        private Sequence alertSequence;
        private Sequence transitionSequence;

        private void Awake()
        {
            originPosition = clockTransform.anchoredPosition;
        }

        private void Update()
        {
            // Nothing counts until StartClock's coroutine sets isClockRunning, and a game pause
            // freezes the remaining time.
            if (!isClockRunning || GameManager.IsPaused) return;
            
            leftTime -= Time.deltaTime;

            if (leftTime <= 0f)
            {
                StopClock();
            }
            else if (!isAlerting && leftTime <= alertTime)
            {
                StartAlert();
            }

            UpdateClockHandRotation(leftTime);
        }

        public void ResetClock(float time)
        {
            // Degrees per second of countdown. The 0.1 floor keeps a zero or negative time from
            // dividing by zero. For time 60 the ratio is 6, so the hand starts at -360 degrees.
            angleRatio = 360f / Mathf.Clamp(time, 0.1f, float.PositiveInfinity);
            leftTime = time;

            StartCoroutine(StartClock());
        }

        private System.Collections.IEnumerator StartClock()
        {
            TransitionInTween();
            
            yield return new WaitForSeconds(TransitionSequenceDuration);
            StartSequenceTween();
            
            yield return new WaitForSeconds(StartSequenceDuration);
            // The countdown gives up the 2-second transition and the 2-second start animation. For
            // ResetClock(60), leftTime becomes 56 and angleRatio becomes 360/56 ≈ 6.43, so the
            // hand still makes one full turn over the time actually counted.
            leftTime -= StartSequenceDuration * 2f;
            angleRatio = 360f / Mathf.Clamp(leftTime, 0.1f, float.PositiveInfinity);

            isClockRunning = true;
        }

        private void StartAlert()
        {
            isAlerting = true;
            AlertTween();
        }

        private void StopClock()
        {
            isAlerting = false;
            isClockRunning = false;
            alertSequence?.Kill();
            startSequence?.Kill();
            // Zeroing the time and the hand and restoring scale 1 leaves the clock at rest, even
            // if the alert pulse was mid-flash.
            leftTime = 0f;
            UpdateClockHandRotation(0f);
            UpdateClockScale(Vector3.one);
            TransitionOutTween();
        }

        public void StopTimer()
        {
            isClockRunning = false;
        }
        
        public void RestartTimer()
        {
            isClockRunning = true;
        }

        private void UpdateClockHandRotation(float time)
        {
            clockHandTransform.rotation = Quaternion.Euler(0f, 0f, -time * angleRatio);
        }

        private void UpdateClockScale(Vector3 scale)
        {
            clockTransform.localScale = scale;
        }

        private void UpdateClockPosition(Vector2 position)
        {
            clockTransform.anchoredPosition = position;
        }

        private void TransitionInTween()
        {
            transitionSequence?.Kill();

            transitionSequence = DOTween.Sequence();
            transitionSequence.Append(DOTween
                .To(() => clockTransform.anchoredPosition,
                    UpdateClockPosition,
                    runningPosition, TransitionSequenceDuration)
                .SetEase(Ease.InOutCubic));
        }
        
        private void TransitionOutTween()
        {
            transitionSequence?.Kill();

            transitionSequence = DOTween.Sequence();
            transitionSequence.Append(DOTween
                .To(() => clockTransform.anchoredPosition,
                    UpdateClockPosition,
                    originPosition, TransitionSequenceDuration)
                .SetEase(Ease.InOutCubic));
        }
        
        private void StartSequenceTween()
        {
            startSequence?.Kill();

            startSequence = DOTween.Sequence();
            // Each tween value is passed to UpdateClockHandRotation as a time and so is multiplied
            // by angleRatio. It runs from the hand's current z angle to leftTime.
            startSequence.Append(DOTween
                .To(() => clockHandTransform.rotation.eulerAngles.z,
                    UpdateClockHandRotation,
                    leftTime, StartSequenceDuration)
                .SetEase(Ease.InOutCubic));
        }

        private void AlertTween()
        {
            alertSequence?.Kill();

            alertSequence = DOTween.Sequence();
            alertSequence.Append(DOTween
                .To(() => clockTransform.localScale,
                    UpdateClockScale,
                    Vector3.one * 1.2f, alertTime)
                .SetEase(Ease.InOutFlash, alertTime*2f));
        }
    }
}
