/*
 * Bobs the object around its starting local position. y moves by 0.1 × cos(Time.time + t), while x
 * and z stay fixed.
 */
using UnityEngine;

namespace Misc.SteamTeaserScripts {
    [RequireComponent(typeof(Transform))] 
    public class Oscillator : MonoBehaviour {

        private float t;
        private Transform transformToOscillate;
        private Vector3 initialLocalPosition;

        private void Awake() {
            transformToOscillate = transform;
            initialLocalPosition  = transformToOscillate.localPosition;
        }

        /// <summary>
        /// Phase offset in radians, added to Time.time. Different values let several oscillators
        /// move out of step.
        /// </summary>
        public void SetInitialOffset(float t) {
            this.t = t;
        }

        private void Update() {
            // y stays within ±0.1 of the start, with a period of 2π ≈ 6.28 s.
            transform.localPosition = new Vector3(initialLocalPosition.x, initialLocalPosition.y + 0.1f * Mathf.Cos(Time.time + t), initialLocalPosition.z);
        }
    }
}
