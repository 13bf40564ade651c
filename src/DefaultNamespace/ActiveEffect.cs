namespace DefaultNamespace
{
    /// <summary>
    /// An effect in the EffectManager's list. It waits InTurns days, then is in force, and lasts
    /// ForTurns more days.
    /// </summary>
    public class ActiveEffect
    {
        public Effect Effect;
        public int ForTurns;
        public int InTurns;

        public ActiveEffect(Effect effect)
        {
            Effect = effect;
            ForTurns = effect.LastsForTurns;
            InTurns = effect.TriggersInTurns;
        }

        public bool InForce => InTurns == 0;
    }
}
