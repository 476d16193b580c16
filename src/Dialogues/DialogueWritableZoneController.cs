/*
 * Sets the right offset of the dialogue text zone from two flags: bossy and extended. Each setter
 * stores its flag and then recomputes from the base value, so the offsets combine without building
 * up over repeated calls. The result is applied through SetRight on the zone's RectTransform.
 */
using UnityEngine;
using Tools;

namespace Dialogues
{
    public class DialogueWritableZoneController : MonoBehaviour
    {
        [SerializeField] private RectTransform zoneRect;

        /// <summary>
        /// Added when the line's emotion raises the bossy finger.
        /// </summary>
        private const float BossyDeltaWidth = 71.72165f;
        /// <summary>
        /// Added when the headshot is put away.
        /// </summary>
        private const float ExtensionDeltaWidth = -200f;
        private const float BaseRightPosition = 511.5f;

        private bool isBossy;
        private bool isExtended;

        private void Awake()
        {
            isBossy = false;
            isExtended = false;
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, filling the field
        /// from the same GameObject.
        /// </summary>
        private void Reset()
        {
            zoneRect = GetComponent<RectTransform>();
        }

        public void ExtendWritableZone(bool isExtended)
        {
            this.isExtended = isExtended;
            UpdateWidth();
        }

        public void ChangeWidthForText(bool isBossy)
        {
            this.isBossy = isBossy;
            UpdateWidth();
        }

        private void UpdateWidth()
        {
            // Base 511.5, bossy 583.22165, extended 311.5, both 383.22165.
            float newWidth = BaseRightPosition;

            if (isBossy)
            {
                newWidth += BossyDeltaWidth;
            }

            if (isExtended)
            {
                newWidth += ExtensionDeltaWidth;
            }

            zoneRect.SetRight(newWidth);
        }
    }
}
