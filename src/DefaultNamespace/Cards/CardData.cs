/*
 * Asset for one card: its type, text, icon, two costs, a minimum infamy value that gates drawing,
 * and its effects.
 */
using UnityEngine;

namespace DefaultNamespace.Cards
{
    [CreateAssetMenu(fileName = "CardData", menuName = "SoI/CardData", order = 0)]
    public class CardData : ScriptableObject
    {
        public CardType Type;
        public string Title;
        public string Description;
        public int Cost;
        public Texture2D Icon;
        public float FundingCost;
        public int MinInfamyRequired;
        public Effect[] Effects;
    }
}
