/*
 * Keeps the opposition's upcoming actions as a queue of cards, with the card at the front being
 * the current turn's action. On game start the queue is cleared and refilled with MinCards random
 * actions. PopCard removes the front card and always draws a replacement, while Skip removes n
 * cards and draws only as needed to keep at least MinCards. Cards start hidden and are revealed
 * from the front one at a time; each draw or reveal refreshes the HUD queue element.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DefaultNamespace.Opposition
{
    public class OppositionQueue : MonoBehaviour
    {
        /// <summary>
        /// Lower bound on the queue length once the game has started; both ResetGame and Skip
        /// refill up to it.
        /// </summary>
        public const int MinCards = 4;
        public List<OppositionQueueCard> Cards { get; } = new();

        public static OppositionQueue Instance;
        
        public void Awake()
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

        public void ResetGame()
        {
            Cards.Clear();
            
            for (var i = 0; i < MinCards; i++)
            {
                DrawCard();
            }
        }

        public void DrawCard()
        {
            // Every OppositionAction value is equally likely; with the four current values,
            // DoNothing comes up one time in four.
            var values = Enum.GetValues(typeof(OppositionAction));
            var action = (OppositionAction) values.GetValue(UnityEngine.Random.Range(0, values.Length));
            Cards.Add(new OppositionQueueCard() {Action = action, Revealed = false});
            HUDController.Instance.oppositionQueueElement.Update();
        }

        /// <summary>
        /// Removing one card and drawing one keeps the length unchanged, so a queue of 4 stays at 4
        /// and the next card moves to the front.
        /// </summary>
        public void PopCard()
        {
            Cards.RemoveAt(0);
            DrawCard();
        }

        public OppositionAction ReadCurrentOppositionAction()
        {
            // After ResetGame the queue never drops below MinCards, so index 0 exists; before that
            // the list is empty.
            return Cards[0].Action;
        }

        public void RevealCardAt(int index)
        {
            // An index outside the list throws, so callers pass a position that exists.
            Cards[index].Revealed = true;
            HUDController.Instance.oppositionQueueElement.Update();
        }

        public void RevealNextUnrevealedCard()
        {
            // FindIndex returns -1 when every card is already revealed, and then nothing happens.
            var index = Cards.FindIndex(x => !x.Revealed);
            if (index != -1)
            {
                RevealCardAt(index);
            }
        }

        /// <summary>
        /// With 4 cards, Skip(2) removes one (3 left) and draws one (4), then does the same again;
        /// the new cards arrive unrevealed at the back.
        /// </summary>
        public void Skip(int n)
        {
            for (var i = 0; i < n; i++)
            {
                Cards.RemoveAt(0);
                if (Cards.Count < MinCards)
                {
                    DrawCard();
                }
            }
        }
    }

    public class OppositionQueueCard
    {
        public OppositionAction Action { get; set; }
        public bool Revealed { get; set; }
        public OppositionActionElement el;

        /// <summary>
        /// Maps each counter action to the growth target it counters; DoNothing has no target, and
        /// any other value throws.
        /// </summary>
        public EffectTarget? GetEffectTarget()
        {
            return Action switch
            {
                OppositionAction.CounterSocial => EffectTarget.SocialGrowth,
                OppositionAction.CounterLegacy => EffectTarget.LegacyGrowth,
                OppositionAction.CounterSpeech => EffectTarget.SpeechGrowth,
                OppositionAction.DoNothing => null,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}

/// <summary>
/// DrawCard picks from all values of this enum, so a new value becomes drawable at once and also
/// needs a branch in GetEffectTarget, or that call throws.
/// </summary>
public enum OppositionAction
{
    CounterLegacy,
    CounterSocial,
    CounterSpeech,
    DoNothing
}
