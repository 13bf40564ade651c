/*
 * Music levels: Stop for silence, then one level for each infamy value.
 */
namespace DefaultNamespace.Sound
{
    public enum SoundIntensity
    {
        Stop,
        Intensity1,
        Intensity2,
        Intensity3,
        Intensity4,
        Intensity5
    }
}
