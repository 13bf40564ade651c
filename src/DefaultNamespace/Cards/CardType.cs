/*
 * Card categories; advisors bring only cards of their own type.
 */
namespace DefaultNamespace.Cards
{
    public enum CardType
    {
        SpeechGrowth,
        LegacyMediaGrowth,
        SocialMediaGrowth,
        Sabotage,
        Networking,
        Wildcard
    }
}
