/*
 * Asset for one advisor: the card type it brings, its name and affiliation, a portrait, and the
 * personality that picks its voice callout.
 */
using DefaultNamespace.Cards;
using UnityEngine;

namespace DefaultNamespace.Advisors
{
    [CreateAssetMenu(fileName = "AdvisorData", menuName = "SoI/AdvisorData", order = 0)]
    public class AdvisorData : ScriptableObject
    {
        public CardType Type;
        public string FirstName;
        public string LastName;
        public string Affiliation;
        public Texture2D Portrait;
        public AdvisorPersonality Personality;
    }
}
