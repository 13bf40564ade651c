/*
 * Holds the player's hand of card instances drawn from the allCards pool and works out what the
 * current selection costs. Each method here that changes Hand does so through UpdateHand, which
 * runs the change and then rebinds the HUD hand so the view follows every edit. Discarded and
 * Selected are filtered copies built fresh on each read, so changing those lists leaves Hand
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DefaultNamespace.Sound;
using UnityEngine;

namespace DefaultNamespace.Cards
{
    public class Deck : MonoBehaviour
    {
        public static Deck Instance { get; private set; }
        
        public CardData[] allCards;
        
        public List<CardInstance> Hand = new();
        public List<CardInstance> Discarded => Hand.Where(x => x.SelectionState == CardSelectionState.Discarded).ToList();
        public List<CardInstance> Selected => Hand.Where(x => x.SelectionState == CardSelectionState.Selected).ToList();

        /// <summary>
        /// Every Neutral card costs a flat 0.5 to keep, whatever its data; three Neutral cards come
        /// to 1.5.
        /// </summary>
        public float TotalCostToKeep =>
            Hand.Where(x => x.SelectionState == CardSelectionState.Neutral).Sum(_ => 0.5f);
        
        /// <summary>
        /// Only Selected cards count here, each at its FundingCost.
        /// </summary>
        public float TotalCostToPlay => Selected.Sum(x => x.data.FundingCost);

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
            UpdateHand(() =>
            {
                Hand.Clear();
            });
        }

        public void DrawCards(List<CardData> cards)
        {
            UpdateHand(() =>
            {
                Hand.AddRange(cards.Select(x => new CardInstance(x)));
            });
        }

        public void DrawRandomCard()
        {
            // Only cards whose MinInfamyRequired is at or below the current infamy can be drawn.
            var availableCards = allCards.Where(x => x.MinInfamyRequired <= ResourcesController.Instance.infamy)
                .ToArray();
            var randomCard = availableCards[UnityEngine.Random.Range(0, availableCards.Length)];
            DrawCards(new List<CardData>() {randomCard});
        }

        public void RemoveAllDiscarded()
        {
            UpdateHand(() =>
            {
                // Checked before the removal, so the discard sound plays only when at least one
                // card is actually removed.
                if (Discarded.Any()) SfxManager.Instance.PlaySfx(SfxBankType.DiscardCard);
                Hand.RemoveAll(x => x.SelectionState == CardSelectionState.Discarded);
            });
        }
        
        public bool CanAffordToPlaySelectedCards()
        {
            // Keeping and playing are paid from the same funds: with funds 3, two Neutral cards
            // (1.0) and selected costs of 2.5, the total 3.5 exceeds 3 and the result is false.
            return ResourcesController.Instance.funds >= (TotalCostToKeep + TotalCostToPlay);
        }

        /// <summary>
        /// Static so other classes can wrap their own hand edits in it and still get the HUD rebind
        /// afterwards.
        /// </summary>
        public static void UpdateHand(Action action)
        {
            action.Invoke();
            HUDController.Instance.handEl.RebindHand();
        }
    }
}
