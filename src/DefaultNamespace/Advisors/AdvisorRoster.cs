/*
 * Holds the single roster of hired advisors and turns it into cards. On game start the roster is
 * emptied and refilled with three advisors picked at random from allAdvisors, so the same advisor
 * can appear more than once. Hiring and firing change the list and then refresh the HUD advisor
 * list. AddCardsFromAdvisors gathers cards for the whole roster before handing them to Deck in one
 * draw.
 */
using System.Collections.Generic;
using System.Linq;
using DefaultNamespace.Cards;
using DefaultNamespace.Sound;
using UnityEngine;

namespace DefaultNamespace.Advisors
{
    public class AdvisorRoster : MonoBehaviour
    {
        public static AdvisorRoster Instance { get; private set; }
        
        public AdvisorData[] allAdvisors;
        public List<AdvisorData> advisors = new();
        
        void Awake()
        {
            // The first instance registers itself and subscribes to game start; any later copy
            // destroys its own object, so ResetGame is subscribed only once.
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
            advisors.Clear();
            for (var i = 0; i < 3; i++)
            {
                HireRandomAdvisor();
            }
        }

        public void HireAdvisor(AdvisorData advisor)
        {
            advisors.Add(advisor);
            HUDController.Instance.advisorListEl.Update();
        }

        public void HireRandomAdvisor()
        {
            // The int overload of Random.Range excludes its upper bound, so each index from 0 to
            // Length - 1 is equally likely.
            var advisor = allAdvisors[Random.Range(0, allAdvisors.Length)];
            HireAdvisor(advisor);
        }

        public void FireAdvisor(AdvisorData advisor)
        {
            // List.Remove drops only the first matching entry, so firing an advisor hired twice
            // leaves one copy.
            advisors.Remove(advisor);
            HUDController.Instance.advisorListEl.Update();
        }

        /// <summary>
        /// Each advisor brings one random card of its own type that the current infamy allows, with
        /// its callout. An advisor with no such card brings nothing.
        /// </summary>
        public void AddCardsFromAdvisors()
        {
            var cards = new List<CardData>();
            foreach (var advisor in advisors)
            {
                var available = Deck.Instance.allCards
                    .Where(x => x.Type == advisor.Type && x.MinInfamyRequired <= ResourcesController.Instance.infamy)
                    .ToList();
                // The infamy check means a low-infamy game can leave an advisor with nothing to
                // offer.
                if (available.Count == 0) continue;
                cards.Add(available.PickRandom());
                SfxManager.Instance.PlayAdvisorCallout(advisor.Personality);
            }

            // All gathered cards go in one batch, so the hand is rebuilt and rebound once rather
            // than once per advisor.
            Deck.Instance.DrawCards(cards);
        }
    }
}
