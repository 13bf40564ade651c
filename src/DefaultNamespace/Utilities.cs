/*
 * Converts between growth sources and their effect targets, and picks random items from arrays and
 * lists.
 */
using System.Collections.Generic;

namespace DefaultNamespace
{
    public static class Utilities
    {
        /// <summary>
        /// Inverse of EffectTargetFromGrowthType; any target that is not one of the four growth
        /// targets throws.
        /// </summary>
        public static GrowthType GrowthTypeFromEffectTarget(EffectTarget effectTarget)
        {
            return effectTarget switch
            {
                EffectTarget.SocialGrowth => GrowthType.SocialMedia,
                EffectTarget.LegacyGrowth => GrowthType.LegacyMedia,
                EffectTarget.SpeechGrowth => GrowthType.Speeches,
                EffectTarget.GrowthNaturalDecay => GrowthType.NaturalDecay,
                _ => throw new System.ArgumentOutOfRangeException()
            };
        }

        public static EffectTarget EffectTargetFromGrowthType(GrowthType growthType)
        {
            return growthType switch
            {
                GrowthType.SocialMedia => EffectTarget.SocialGrowth,
                GrowthType.LegacyMedia => EffectTarget.LegacyGrowth,
                GrowthType.Speeches => EffectTarget.SpeechGrowth,
                GrowthType.NaturalDecay => EffectTarget.GrowthNaturalDecay,
                _ => throw new System.ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// The int overload of Random.Range excludes its maximum, so each element has the same
        /// chance; an empty array has no valid index.
        /// </summary>
        public static T PickRandom<T>(this T[] items)
        {
            return items[UnityEngine.Random.Range(0, items.Length)];
        }
        
        /// <summary>
        /// List overload with the same rule, used for lists such as the filtered advisor cards.
        /// </summary>
        public static T PickRandom<T>(this IList<T> items)
        {
            return items[UnityEngine.Random.Range(0, items.Count)];
        }
    }
}
