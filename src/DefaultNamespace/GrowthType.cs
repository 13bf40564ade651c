/*
 * Sources of bubble growth; Utilities maps each one to a growth EffectTarget.
 */
namespace DefaultNamespace
{
    public enum GrowthType
    {
        SocialMedia,
        LegacyMedia,
        Speeches,
        NaturalDecay
    }
}
