using System;
using System.Collections.Generic;
using System.Linq;
using DefaultNamespace.Cards;
using DefaultNamespace.Opposition;
using DefaultNamespace.Sound;
using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// Holds the active effects. Multipliers and nullifiers change the resource changes on their
    /// target while in force; additive effects are changes of their own.
    /// </summary>
    public class EffectManager : MonoBehaviour
    {
        public static EffectManager Instance { get; private set; }

        /// <summary>
        /// Raised on every change to the list, with one summary per active effect.
        /// </summary>
        public static event Action<List<EffectSummary>> OnEffectSummaryUpdated;

        public readonly List<ActiveEffect> effects = new();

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
            effects.Clear();
            UpdateSummary();
        }

        public ActiveEffect AddEffect(Effect effect)
        {
            var activeEffect = new ActiveEffect(effect);
            effects.Add(activeEffect);
            UpdateSummary();
            return activeEffect;
        }

        public void RemoveEffect(ActiveEffect activeEffect)
        {
            effects.Remove(activeEffect);
            UpdateSummary();
        }

        /// <summary>
        /// The delta as changed by the in-force multipliers and nullifiers on the target whose
        /// polarity fits it: Positive for a gain, Negative for a loss, Neutral for any.
        /// </summary>
        public float ComputeEffectResult(EffectTarget target, float delta)
        {
            var modifiers = effects.Where(x => x.InForce && x.Effect.Target == target && x.Effect.Polarity switch
            {
                EffectPolarity.Positive => delta > 0,
                EffectPolarity.Negative => delta < 0,
                _ => true
            }).ToList();
            foreach (var modifier in modifiers)
            {
                if (modifier.Effect.Operator == ActionType.Multiplier)
                {
                    delta *= modifier.Effect.Value;
                }
                else if (modifier.Effect.Operator == ActionType.Nullifier)
                {
                    if (delta != 0) SfxManager.Instance.PlaySfx(SfxBankType.Countered);
                    delta = 0;
                }
            }

            return delta;
        }

        /// <summary>
        /// An additive effect with no delay makes its change now; anything else changes nothing here.
        /// </summary>
        public void ExecuteEffectChange(Effect effect)
        {
            if (effect.TriggersInTurns == 0) MakeChange(effect);
        }

        private void MakeChange(Effect effect)
        {
            if (effect.Operator != ActionType.Additive) return;
            var resources = ResourcesController.Instance;
            switch (effect.Target)
            {
                case EffectTarget.Funds:
                    resources.UpdateFunds(effect.Value);
                    break;
                case EffectTarget.Fervour:
                case EffectTarget.FervourNaturalDecay:
                    resources.UpdateFervour(effect.Value, effect.Target == EffectTarget.FervourNaturalDecay);
                    break;
                case EffectTarget.Resistance:
                case EffectTarget.ResistanceNaturalDecay:
                    resources.UpdateResistance(effect.Value, effect.Target == EffectTarget.ResistanceNaturalDecay);
                    break;
                case EffectTarget.Hand:
                    for (var i = 0; i < effect.Value; i++) Deck.Instance.DrawRandomCard();
                    break;
                case EffectTarget.OppositionHand:
                    OppositionQueue.Instance.Skip((int)effect.Value);
                    break;
                default:
                    resources.UpdateBubbleSize(Utilities.GrowthTypeFromEffectTarget(effect.Target), effect.Value);
                    break;
            }
        }

        /// <summary>
        /// A day's end: a waiting effect counts its delay down and acts when it reaches 0; an
        /// in-force effect counts its duration down and acts again; one at the end of it leaves.
        /// </summary>
        public void EndDay()
        {
            foreach (var activeEffect in effects.ToList())
            {
                if (activeEffect.InTurns > 0)
                {
                    activeEffect.InTurns--;
                    if (activeEffect.InForce) MakeChange(activeEffect.Effect);
                }
                else if (activeEffect.ForTurns > 0)
                {
                    activeEffect.ForTurns--;
                    MakeChange(activeEffect.Effect);
                }
                else
                {
                    effects.Remove(activeEffect);
                }
            }

            UpdateSummary();
        }

        private void UpdateSummary()
        {
            OnEffectSummaryUpdated?.Invoke(effects.Select(x => new EffectSummary(x)).ToList());
        }
    }
}
