/*
 * Runs the game as a state machine over GameState. SetState stores the new state and runs that
 * state's step. The automatic steps (GameStart, Brainstorming, OppositionTurn and EndOfTurn) call
 * NextState or SetState themselves, so one call can run several steps nested inside each other.
 * MorningBriefing, PlayerTurn and ExecuteActions stop and wait for a later call from outside.
 * EndOfTurn applies the day's upkeep and drifts, lets EffectManager count down, and then chooses
 * Win, GameOver or the next morning.
 */
using System;
using DefaultNamespace.Advisors;
using DefaultNamespace.Cards;
using DefaultNamespace.Opposition;
using DefaultNamespace.Sound;
using UI;
using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// Runs the day: briefing, the advisors' cards, the player's turn, the opposition, the cards'
    /// play and the day's end, until the bubble wins or the resistance loses.
    /// </summary>
    public class GameStateController : MonoBehaviour
    {
        public static GameStateController Instance { get; private set; }

        /// <summary>
        /// Every singleton resets itself for a new game here.
        /// </summary>
        public static event Action OnGameStart;

        /// <summary>
        /// Days begun in this game: reset to 0 at GameStart and raised on each MorningBriefing, so
        /// the first day is 1.
        /// </summary>
        public int turnCount;
        public GameState state;

        void Awake()
        {
            // The first instance becomes Instance; any later one destroys its whole GameObject.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Start()
        {
            // This runs in Start rather than Awake, so singletons that subscribe to OnGameStart in
            // their own Awake, as EffectManager does, are already listening when it is raised.
            SetState(GameState.GameStart);
        }

        public void NextState()
        {
            // Win and GameOver have no case here and throw, so a finished game cannot be advanced.
            SetState(state switch
            {
                GameState.GameStart => GameState.MorningBriefing,
                GameState.MorningBriefing => GameState.Brainstorming,
                GameState.Brainstorming => GameState.PlayerTurn,
                GameState.PlayerTurn => GameState.OppositionTurn,
                GameState.OppositionTurn => GameState.ExecuteActions,
                GameState.ExecuteActions => GameState.EndOfTurn,
                GameState.EndOfTurn => GameState.MorningBriefing,
                _ => throw new ArgumentOutOfRangeException(nameof(state), state, null)
            });
        }

        /// <summary>
        /// The end-day button: refused with the NoMoney sound when funds can't cover the upkeep and
        /// the selected cards.
        /// </summary>
        public void PlayerEndTurn()
        {
            // Ignored outside the player's turn, so further clicks cannot advance the state a
            // second time.
            if (state != GameState.PlayerTurn) return;
            if (!Deck.Instance.CanAffordToPlaySelectedCards())
            {
                SfxManager.Instance.PlaySfx(SfxBankType.NoMoney);
                return;
            }

            NextState();
        }

        public void SetState(GameState newState)
        {
            state = newState;
            var hud = HUDController.Instance;
            var resources = ResourcesController.Instance;
            switch (state)
            {
                case GameState.GameStart:
                    turnCount = 0;
                    OnGameStart?.Invoke();
                    // The subscribers have reset by this point; the first MorningBriefing then
                    // runs nested inside this call.
                    NextState();
                    break;
                case GameState.MorningBriefing:
                    turnCount++;
                    SfxManager.Instance.PlaySfx(SfxBankType.DayStart);
                    hud.ToggleEndDayButton(false);
                    hud.fundsEl.Update();
                    hud.overlayPaneController.SetActiveOverlay(OverlayType.MorningBriefing);
                    break;
                case GameState.Brainstorming:
                    hud.overlayPaneController.SetActiveOverlay(OverlayType.None);
                    AdvisorRoster.Instance.AddCardsFromAdvisors();
                    OppositionQueue.Instance.RevealNextUnrevealedCard();
                    NextState();
                    break;
                case GameState.PlayerTurn:
                    hud.ToggleEndDayButton(true);
                    hud.fundsEl.Update();
                    break;
                case GameState.OppositionTurn:
                    hud.ToggleEndDayButton(false);
                    // The opposition counters today's growth of its card's kind.
                    var target = OppositionQueue.Instance.Cards[0].GetEffectTarget();
                    // A card kind that maps to no target (null) adds nothing. With Positive
                    // polarity, ComputeEffectResult applies the nullifier only to gains (delta >
                    // 0) on that target, so losses still go through. Cards[0] is read with no
                    // check, so the opposition queue must hold a card at this step.
                    if (target != null)
                    {
                        EffectManager.Instance.AddEffect(new Effect
                        {
                            Target = target.Value, Operator = ActionType.Nullifier, Polarity = EffectPolarity.Positive
                        });
                    }
                    NextState();
                    break;
                case GameState.ExecuteActions:
                    Deck.Instance.RemoveAllDiscarded();
                    // TurnExecutor calls NextState once the cards have played.
                    TurnExecutor.Instance.ExecuteTurn();
                    break;
                case GameState.EndOfTurn:
                    // A night costs the kept cards' upkeep, shrinks the bubble by 2 through
                    // natural decay, lowers fervour by 1 and raises resistance by 1.
                    resources.UpdateFunds(-Deck.Instance.TotalCostToKeep);
                    resources.UpdateBubbleSize(GrowthType.NaturalDecay, -2);
                    resources.UpdateFervour(-1, true);
                    resources.UpdateResistance(1, true);
                    // A full fervour meter adds 1 infamy per night, until infamy reaches
                    // MaxInfamy.
                    if (resources.fervour >= hud.fervourMeter.MaxCount && resources.infamy < ResourcesController.MaxInfamy)
                    {
                        resources.UpdateInfamy(1);
                    }
                    // EndDay runs after the daily drifts and before the end checks, so an effect
                    // that fires tonight counts toward winning or losing.
                    EffectManager.Instance.EndDay();
                    // Win is checked first: if the bubble and resistance both reach their maximum
                    // on the same night, the player wins.
                    if (resources.bubbleSize >= ResourcesController.MaxBubbleSize) SetState(GameState.Win);
                    else if (resources.resistance >= ResourcesController.MaxResistance) SetState(GameState.GameOver);
                    else NextState();
                    break;
                case GameState.Win:
                case GameState.GameOver:
                    // Win and GameOver differ only in the sound and the flag passed to Setup;
                    // neither calls NextState, so the day loop stops here.
                    var win = state == GameState.Win;
                    hud.fundsEl.Update();
                    SfxManager.Instance.PlaySfx(win ? SfxBankType.Win : SfxBankType.GameOver);
                    hud.overlayPaneController.GetOverlayInstance<WinLossUIController>(OverlayType.GameOver).Setup(win);
                    hud.overlayPaneController.SetActiveOverlay(OverlayType.GameOver);
                    break;
            }
        }
    }
}
