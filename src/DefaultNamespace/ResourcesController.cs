/*
 * Owns the player's resources (funds, infamy, fervour, resistance and bubble size) and keeps each
 * one between its Min and Max constants. Update methods pass a change through EffectManager first
 * so active effects can alter it, then clamp the result. Set methods write a clamped value
 * directly; SetBubbleSize is the only one that can still apply effects. Some changes also play
 * sounds, refresh the HUD bubble and infamy views, or switch the background music bank to match
 * the infamy level. ResetGame runs on game start and returns every resource to its starting value.
 */
using System;
using DefaultNamespace.Sound;
using JetBrains.Annotations;
using UnityEngine;

namespace DefaultNamespace
{
    public class ResourcesController : MonoBehaviour
    {
        public static ResourcesController Instance { get; private set; }

        public float funds;
        /// <summary>
        /// Starts at MinInfamy; the infamy switches below handle only the levels 1 to 5, which the
        /// clamps keep it within.
        /// </summary>
        public int infamy = 1;
        public float fervour;
        public float resistance;
        public float bubbleSize;

        public const float MinFunds = 0f;
        /// <summary>
        /// Funds have only the floor of zero in practice, since float.MaxValue is never reached by
        /// normal play.
        /// </summary>
        public const float MaxFunds = float.MaxValue;
        
        public const float MinFervour = 0f;
        public const float MaxFervour = 20f;
        
        public const float MinResistance = 0f;
        public const float MaxResistance = 20f;
        
        public const int MinInfamy = 1;
        public const int MaxInfamy = 5;
        
        public const float MinBubbleSize = 0f;
        public const float MaxBubbleSize = 100f;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                GameStateController.OnGameStart += ResetGame;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void ResetGame()
        {
            SetFunds(5);
            SetFervor(0);
            SetResistance(0);
            SetInfamy(1);
            // ignoreEffects is true, so the reset writes exactly 0 whatever effects are active,
            // and the source argument is not consulted.
            SetBubbleSize(GrowthType.NaturalDecay, 0, true);
        }

        private void Update()
        {
            // Pressing R adds one fervour through the same effect pipeline as any other fervour
            // change.
            if (Input.GetKeyDown(KeyCode.R))
            {
                UpdateFervour(1);
            }
        }

        public void UpdateFunds(float delta)
        {
            var change = EffectManager.Instance.ComputeEffectResult(EffectTarget.Funds, delta);
            // The sound depends on the change after effects, so a gain that an effect reduces to
            // zero or below plays nothing.
            if (change > 0)
            {
                SfxManager.Instance.PlaySfx(SfxBankType.GainMoney);
            }
            funds += change;
            funds = Mathf.Clamp(funds, MinFunds, MaxFunds);
            // Rounding to two decimals after the clamp keeps funds tidy: 4.999 plus 0.5 gives
            // 5.499, which is stored as 5.5.
            funds = (float)Math.Round(funds, 2);
        }

        public void SetFunds(float value)
        {
            funds = Mathf.Clamp(value, MinFunds, MaxFunds);
            funds = (float)Math.Round(funds, 2);
        }

        public void UpdateFervour(float delta, bool isNaturalDecay = false)
        {
            // Natural decay uses its own target, so effects can treat decay and ordinary fervour
            // changes differently.
            fervour += EffectManager.Instance
                .ComputeEffectResult(isNaturalDecay ? EffectTarget.FervourNaturalDecay : EffectTarget.Fervour, delta);
            fervour = Mathf.Clamp(fervour, MinFervour, MaxFervour);
        }

        public void SetFervor(float value)
        {
            fervour = Mathf.Clamp(value, MinFervour, MaxFervour);
        }

        public void UpdateResistance(float delta, bool isNaturalDecay = false)
        {
            var change = EffectManager.Instance
                .ComputeEffectResult(isNaturalDecay ? EffectTarget.ResistanceNaturalDecay : EffectTarget.Resistance,
                    delta);
            // The resistance sound plays only for an ordinary rise after effects, never for
            // natural decay.
            if (change > 0 && !isNaturalDecay)
            {
                SfxManager.Instance.PlaySfx(SfxBankType.ResistanceIncreased);
            }
            resistance += change;
            resistance = Mathf.Clamp(resistance, MinResistance, MaxResistance);
        }

        public void SetResistance(float value)
        {
            resistance = Mathf.Clamp(value, MinResistance, MaxResistance);
        }

        /// <summary>
        /// Infamy changes skip EffectManager, so no effect can alter them; the sound depends on
        /// delta rather than on the clamped result, so +1 at level 5 still plays it.
        /// </summary>
        public void UpdateInfamy(int delta)
        {
            infamy += delta;
            infamy = Mathf.Clamp(infamy, MinInfamy, MaxInfamy);
            HUDController.Instance.infamyEl.UpdateInfamy();
            HUDController.Instance.UpdateFervourLimit();
            
            var bgmController = BgmController.Instance;
            // After the clamp, infamy is always 1 to 5, so each level picks its own music bank and
            // the default branch is not reached; SetBank ignores a request for the bank already
            // playing.
            switch (infamy)
            {
                case 1:
                    bgmController.SetBank(SoundIntensity.Intensity1);
                    break;
                case 2:
                    bgmController.SetBank(SoundIntensity.Intensity2);
                    break;
                case 3:
                    bgmController.SetBank(SoundIntensity.Intensity3);
                    break;
                case 4:
                    bgmController.SetBank(SoundIntensity.Intensity4);
                    break;
                case 5:
                    bgmController.SetBank(SoundIntensity.Intensity5);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            if (delta > 0)
            {
                SfxManager.Instance.PlaySfx(SfxBankType.IncreaseInfamy);
            }
        }

        /// <summary>
        /// Same refresh and music steps as UpdateInfamy, but with no sound.
        /// </summary>
        public void SetInfamy(int value)
        {
            infamy = Mathf.Clamp(value, MinInfamy, MaxInfamy);
            HUDController.Instance.infamyEl.UpdateInfamy();
            HUDController.Instance.UpdateFervourLimit();
            
            var bgmController = BgmController.Instance;
            switch (infamy)
            {
                case 1:
                    bgmController.SetBank(SoundIntensity.Intensity1);
                    break;
                case 2:
                    bgmController.SetBank(SoundIntensity.Intensity2);
                    break;
                case 3:
                    bgmController.SetBank(SoundIntensity.Intensity3);
                    break;
                case 4:
                    bgmController.SetBank(SoundIntensity.Intensity4);
                    break;
                case 5:
                    bgmController.SetBank(SoundIntensity.Intensity5);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void UpdateBubbleSize(GrowthType source, float delta)
        {
            // The source picks the growth target, so only effects for that channel, or for natural
            // decay, change this delta.
            bubbleSize += EffectManager.Instance.ComputeEffectResult(Utilities.EffectTargetFromGrowthType(source), delta);
            bubbleSize = Mathf.Clamp(bubbleSize, MinBubbleSize, MaxBubbleSize);

            // Media growth with a positive raw delta also raises fervour by that same raw delta,
            // even when effects changed the bubble's own increase; fervour effects still apply
            // inside UpdateFervour.
            if (source is GrowthType.Speeches or GrowthType.LegacyMedia or GrowthType.SocialMedia)
            {
                if (delta > 0)
                {
                    UpdateFervour(delta);
                    SfxManager.Instance.PlaySfx(SfxBankType.Bubbles);
                }
            }
            
            // The HUD receives the bubble as a fraction of the maximum: a bubble of 25 is sent as
            // 0.25.
            HUDController.Instance.UpdateBubble(bubbleSize / MaxBubbleSize);
        }

        public void SetBubbleSize(GrowthType source, float value, bool ignoreEffects = false)
        {
            // With effects on, the value itself passes through EffectManager as if it were a
            // change, and the result is then clamped to the bubble range.
            bubbleSize = Mathf.Clamp(ignoreEffects ? value : EffectManager.Instance.ComputeEffectResult(Utilities.EffectTargetFromGrowthType(source), value),
                MinBubbleSize,
                MaxBubbleSize);
            HUDController.Instance.UpdateBubble(bubbleSize / MaxBubbleSize);
        }
    }
}
