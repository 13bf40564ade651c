/*
 * Exposes one active effect as display values for the summary panel. Each property reads the
 * wrapped ActiveEffect when it is accessed, so a summary built before EffectManager.EndDay shows
 * the countdowns as they stand after it. The three display flags are the only stored state, and
 * they change only when UpdateShowStates runs.
 */
using UnityEngine.UIElements;

namespace DefaultNamespace
{
    /// <summary>
    /// What the effect summary panel shows of one active effect, read through to it.
    /// </summary>
    public class EffectSummary
    {
        private readonly ActiveEffect _activeEffect;

        public EffectSummary(ActiveEffect activeEffect)
        {
            _activeEffect = activeEffect;
        }

        public string Title => _activeEffect.Effect.Target.ToString();
        public ActionType Operator => _activeEffect.Effect.Operator;
        public float Value => _activeEffect.Effect.Value;
        public int ForTurns => _activeEffect.ForTurns;
        public int InTurns => _activeEffect.InTurns;
        public string Multiplier => Value.ToString();
        public string Additive => Value.ToString();

        /// <summary>
        /// The constructor does not call UpdateShowStates. Until it is called, all three flags hold
        /// DisplayStyle's default value, Flex, so the multiplier, additive and nullifier parts
        /// would all show at once.
        /// </summary>
        public DisplayStyle ShowMultiplier { get; private set; }
        public DisplayStyle ShowAdditive { get; private set; }
        public DisplayStyle ShowNullifier { get; private set; }

        public void UpdateShowStates()
        {
            ShowMultiplier = Operator == ActionType.Multiplier ? DisplayStyle.Flex : DisplayStyle.None;
            ShowAdditive = Operator == ActionType.Additive ? DisplayStyle.Flex : DisplayStyle.None;
            ShowNullifier = Operator == ActionType.Nullifier ? DisplayStyle.Flex : DisplayStyle.None;
        }
    }
}
