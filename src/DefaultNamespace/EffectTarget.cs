/*
 * Quantities an effect can change; ResourcesController names one of these when it routes a change
 * through EffectManager.
 */
namespace DefaultNamespace
{
    public enum EffectTarget
    {
        Resistance,
        ResistanceNaturalDecay,
        SocialGrowth,
        LegacyGrowth,
        SpeechGrowth,
        GrowthNaturalDecay,
        Fervour,
        FervourNaturalDecay,
        Funds,
        Hand,
        OppositionHand
    }
}
