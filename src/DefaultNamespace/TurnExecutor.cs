/*
 * Resolves the player's turn. It takes a snapshot of the selected cards and the opposition's
 * current action, then plays the cards one after another in a coroutine. Each card is paid for and
 * run through its element's ExecuteCard coroutine, and the loop waits until the card reports it
 * has been played before removing it from the hand. After the last card the opposition queue
 * advances and the game moves to its next state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DefaultNamespace.Cards;
using DefaultNamespace.Opposition;
using DefaultNamespace.Sound;
using UnityEngine;

namespace DefaultNamespace
{
    public class TurnExecutor : MonoBehaviour
    {
        public static TurnExecutor Instance { get; private set; }
        
        public List<CardInstance> playerCards;
        public OppositionAction oppositionAction;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void ExecuteTurn()
        {
            // A separate list is needed because cards are removed from Hand during the loop, and
            // iterating Hand itself while removing from it would throw.
            playerCards = Deck.Instance.Hand.Where(x => x.SelectionState == CardSelectionState.Selected).ToList();
            oppositionAction = OppositionQueue.Instance.ReadCurrentOppositionAction();
            StartCoroutine(PlayCards());
        }

        IEnumerator PlayCards()
        {
            foreach (var card in playerCards)
            {
                // The card's funding cost is paid before the card runs, and it goes through
                // effects like any other funds change.
                ResourcesController.Instance.UpdateFunds(-card.data.FundingCost);
                StartCoroutine(card.el.ExecuteCard());
                // The check runs every frame; a card whose hasBeenPlayed never turns true holds
                // the turn here.
                yield return new WaitUntil(() => card.hasBeenPlayed);
                Deck.UpdateHand(() =>
                {
                    Deck.Instance.Hand.Remove(card);
                });
            }

            // This runs even when no cards were selected, so the opposition queue advances every
            // turn.
            OppositionQueue.Instance.PopCard();
            GameStateController.Instance.NextState();
        }
    }
}
