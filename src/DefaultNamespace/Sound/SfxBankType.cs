/*
 * Kinds of sound effect, one for each SoundBank field on SfxManager, including a callout kind for
 * each advisor personality.
 */
namespace DefaultNamespace.Sound
{
    public enum SfxBankType
    {
        BoomerCallout,
        ZoomerCallout,
        MillennialCallout,
        CokeFueledBusinessmanCallout,
        HenchmanCallout,
        IncreaseInfamy,
        GameOver,
        Win,
        DayStart,
        Bubbles,
        ClickOnCard,
        ResistanceIncreased,
        GainMoney,
        DiscardCard,
        PlayCard,
        Countered,
        NoMoney
    }
}
