/*
 * Game states: the start, the turn phases, and the win or game-over ends.
 */
namespace DefaultNamespace
{
    public enum GameState
    {
        Win,
        GameOver,
        GameStart,
        MorningBriefing,
        Brainstorming,
        PlayerTurn,
        OppositionTurn,
        ExecuteActions,
        EndOfTurn
    }
}
