/*
 * A serializable set of clips that returns one at random, used by the music and sound-effect
 * players.
 */
using System;
using UnityEngine;

namespace DefaultNamespace.Sound
{
    [Serializable]
    public class SoundBank
    {
        public AudioClip[] Clips;

        public AudioClip GetRandom()
        {
            return Clips.PickRandom();
        }
    }
}
