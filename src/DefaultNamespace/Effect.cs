/*
 * Data for one card or event effect: its target, how its value is applied, its polarity, and its
 * timing in turns.
 */
using System;

namespace DefaultNamespace
{
    public enum EffectPolarity
    {
        Positive,
        Negative,
        Neutral
    }
    
    /// <summary>
    /// Serializable so effects can be stored inside card and event assets.
    /// </summary>
    [Serializable]
    public class Effect
    {
        public EffectTarget Target;
        public ActionType Operator;
        public EffectPolarity Polarity;
        public float Value;
        public int LastsForTurns;
        public int TriggersInTurns;
    }

    public enum ActionType
    {
        Multiplier,
        Additive,
        Nullifier
    }
}
