/*
 * Plays one-shot sound effects. Each sound kind is mapped to one of the SoundBank fields, a random
 * clip is taken from that bank, and the clip is played at the world origin. Advisor callouts use
 * the same path once their personality has been mapped to a callout kind. Only the first instance
 * registers itself; any later copy destroys its own object.
 */
using System;
using DefaultNamespace.Advisors;
using UnityEngine;

namespace DefaultNamespace.Sound
{
    /// <summary>
    /// RequireComponent makes Unity attach an AudioSource, so the GetComponent call in Awake finds
    /// one.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class SfxManager : MonoBehaviour
    {
        public static SfxManager Instance { get; private set; }
        
        private AudioSource audioSource;
        
        public SoundBank boomerCallout;
        public SoundBank zoomerCallout;
        public SoundBank millennialCallout;
        public SoundBank cokeFuelledBusinessmanCallout;
        public SoundBank henchmanCallout;
        public SoundBank increaseInfamy;
        public SoundBank gameOver;
        public SoundBank gameWin;
        public SoundBank dayStart;
        public SoundBank bubbles;
        public SoundBank clickOnCard;
        public SoundBank resistanceIncreased;
        public SoundBank gainMoney;
        public SoundBank discardCard;
        public SoundBank playCard;
        public SoundBank countered;
        public SoundBank noMoney;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                audioSource = GetComponent<AudioSource>();
            }
            else
            {
                // A duplicate is removed, so Instance always points to the first SfxManager that
                // woke.
                Destroy(gameObject);
            }
        }

        public void PlaySfx(SfxBankType bankType)
        {
            // Each current SfxBankType value has a branch; a new value needs its own branch and
            // field here, or PlaySfx throws.
            var audio = bankType switch
            {
                SfxBankType.BoomerCallout => boomerCallout,
                SfxBankType.ZoomerCallout => zoomerCallout,
                SfxBankType.MillennialCallout => millennialCallout,
                SfxBankType.CokeFueledBusinessmanCallout => cokeFuelledBusinessmanCallout,
                SfxBankType.HenchmanCallout => henchmanCallout,
                SfxBankType.IncreaseInfamy => increaseInfamy,
                SfxBankType.GameOver => gameOver,
                SfxBankType.Win => gameWin,
                SfxBankType.DayStart => dayStart,
                SfxBankType.Bubbles => bubbles,
                SfxBankType.ClickOnCard => clickOnCard,
                SfxBankType.ResistanceIncreased => resistanceIncreased,
                SfxBankType.GainMoney => gainMoney,
                SfxBankType.DiscardCard => discardCard,
                SfxBankType.PlayCard => playCard,
                SfxBankType.Countered => countered,
                SfxBankType.NoMoney => noMoney,
                _ => throw new ArgumentOutOfRangeException(nameof(bankType), bankType, null)
            };
            // PlayClipAtPoint creates a temporary audio object that removes itself when the clip
            // ends, so overlapping effects do not cut each other off; the chosen bank needs at
            // least one clip, or PickRandom has no index to return.
            AudioSource.PlayClipAtPoint(audio.GetRandom(), Vector3.zero);
        }

        public void PlayAdvisorCallout(AdvisorPersonality personality)
        {
            // Each personality maps to exactly one callout kind; a personality added without a
            // branch here throws before any sound plays.
            var bankType = personality switch
            {
                AdvisorPersonality.Boomer => SfxBankType.BoomerCallout,
                AdvisorPersonality.Zoomer => SfxBankType.ZoomerCallout,
                AdvisorPersonality.Millennial => SfxBankType.MillennialCallout,
                AdvisorPersonality.CokeFuelledBusinessman => SfxBankType.CokeFueledBusinessmanCallout,
                AdvisorPersonality.Henchman => SfxBankType.HenchmanCallout,
                _ => throw new ArgumentOutOfRangeException(nameof(personality), personality, null)
            };
            PlaySfx(bankType);
        }
    }
}
