/*
 * Returns a random clip from the serialized list. When ignorePrevious is set and there are at
 * least two clips, it keeps drawing until the index differs from the last one recorded, then
 * records the new one. Only that path updates the record.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Audio.SourceControl
{
    public abstract class MultipleClipsAudioSourceController : AudioSourceController
    {
        [SerializeField]
        private List<AudioClip> audioClips;

        private int previousAudioClipIndex = -1;

        protected AudioClip PickRandomAudioClip(bool ignorePrevious = false)
        {
            if (ignorePrevious && audioClips.Count > 1)
            {
                int index = -1;
                // A -1 index has never been drawn. With 3 clips and previous index 1, the loop
                // ends on 0 or 2, since the upper bound of Random.Range is excluded.
                while (index == this.previousAudioClipIndex || index == -1)
                {
                    index = Random.Range(0, this.audioClips.Count);
                }

                this.previousAudioClipIndex = index;
                return this.audioClips[index];
            }
            else
                return audioClips[Random.Range(0, audioClips.Count)];
        }
    }
}
