/*
 * Advisor personalities; SfxManager maps each one to its own callout bank.
 */
namespace DefaultNamespace.Advisors
{
    public enum AdvisorPersonality
    {
        Boomer,
        Zoomer,
        Millennial,
        CokeFuelledBusinessman,
        Henchman
    }
}
