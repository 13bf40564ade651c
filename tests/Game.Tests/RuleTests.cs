/*
 * Checks the game's core rules by driving the shared singletons (EffectManager, Resources,
 * GameStateController, OppositionQueue, Deck) through the GameTest helpers Click, Deal, Select,
 * Discard and EndDay. Each test then asserts on Resources, the sound Log, the opposition Queue,
 * the Summary and the Hand. Effect tests call EffectManager directly. Flow tests start in the
 * morning briefing and close it first. Expected values build on the base class's starting state,
 * such as funds of 5.
 */
using System.Linq;
using DefaultNamespace;
using DefaultNamespace.Cards;
using DefaultNamespace.Opposition;
using UnityEngine.UIElements;
using Xunit;

/// <summary>The rules that play rests on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Shorthand for the singleton that the effect tests add to and query.
    /// </summary>
    private static EffectManager Effects => EffectManager.Instance;

    [Fact]
    public void ModifiersApplyToTheirTargetAndPolarityWhileInForce()
    {
        // A positive ×2 multiplier doubles only gains on its own target: 3 becomes 6, -3 passes
        // through unchanged, and Fervour is untouched.
        var doubleGains = Effects.AddEffect(new Effect
            { Target = EffectTarget.Funds, Operator = ActionType.Multiplier, Polarity = EffectPolarity.Positive, Value = 2 });
        Assert.Equal(6, Effects.ComputeEffectResult(EffectTarget.Funds, 3));
        Assert.Equal(-3, Effects.ComputeEffectResult(EffectTarget.Funds, -3));
        Assert.Equal(3, Effects.ComputeEffectResult(EffectTarget.Fervour, 3));

        // Neither an additive effect nor a neutral ×10 that triggers in one turn changes the
        // computed 3→6, so only active multipliers apply here.
        Effects.AddEffect(new Effect { Target = EffectTarget.Funds, Operator = ActionType.Additive, Value = 5 });
        Effects.AddEffect(new Effect
            { Target = EffectTarget.Funds, Operator = ActionType.Multiplier, Polarity = EffectPolarity.Neutral, Value = 10, TriggersInTurns = 1 });
        Assert.Equal(6, Effects.ComputeEffectResult(EffectTarget.Funds, 3));
        // The handle returned by AddEffect is what RemoveEffect takes, and removing it brings back
        // plain passthrough.
        Effects.RemoveEffect(doubleGains);
        Assert.Equal(3, Effects.ComputeEffectResult(EffectTarget.Funds, 3));
    }

    [Fact]
    public void ANullifierCountersOnlyARealChange()
    {
        // A negative nullifier turns the drop of -2 into 0 and logs "♪ countered"; the log is
        // cleared so the next checks can show that 0 and +2 pass silently.
        Effects.AddEffect(new Effect
            { Target = EffectTarget.Resistance, Operator = ActionType.Nullifier, Polarity = EffectPolarity.Negative });
        Assert.Equal(0, Effects.ComputeEffectResult(EffectTarget.Resistance, -2));
        Assert.Equal("♪ countered", Log.Last());
        Log.Clear();
        Assert.Equal(0, Effects.ComputeEffectResult(EffectTarget.Resistance, 0));
        Assert.Equal(2, Effects.ComputeEffectResult(EffectTarget.Resistance, 2));
        Assert.Empty(Log);
    }

    [Fact]
    public void DelaysAndDurationsCountDownByDayThenLeave()
    {
        // Trace: day one applies only fervour +1 (funds stays 5); day two the delay expires, so
        // funds +1 → 6 and fervour +1 → 2, with both listed in Summary; day three both are gone.
        Effects.AddEffect(new Effect { Target = EffectTarget.Funds, Operator = ActionType.Additive, Value = 1, TriggersInTurns = 2 });
        Effects.AddEffect(new Effect { Target = EffectTarget.Fervour, Operator = ActionType.Additive, Value = 1, LastsForTurns = 2 });
        Effects.EndDay();
        Assert.Equal((5f, 1f), (Resources.funds, Resources.fervour));
        Effects.EndDay();
        Assert.Equal((6f, 2f), (Resources.funds, Resources.fervour));
        Assert.Equal(2, Summary.Length);
        Effects.EndDay();
        Assert.Equal((6f, 2f), (Resources.funds, Resources.fervour));
        Assert.Empty(Effects.effects);
        Assert.Empty(Summary);
    }

    [Fact]
    public void AnAdditiveChangeReachesItsOwnResourceAndOnlyWithoutDelay()
    {
        // The additive changes land on their resources: LegacyGrowth goes to bubbleSize and
        // ResistanceNaturalDecay to resistance. A change with a delay or a multiplier operator
        // leaves funds at 5. Raising resistance this way plays no resistanceIncreased sound.
        Effects.AddEffect(new Effect
            { Target = EffectTarget.FervourNaturalDecay, Operator = ActionType.Nullifier, Polarity = EffectPolarity.Neutral });
        Effects.ExecuteEffectChange(new Effect { Target = EffectTarget.FervourNaturalDecay, Operator = ActionType.Additive, Value = 4 });
        Effects.ExecuteEffectChange(new Effect { Target = EffectTarget.Fervour, Operator = ActionType.Additive, Value = 2 });
        Effects.ExecuteEffectChange(new Effect { Target = EffectTarget.LegacyGrowth, Operator = ActionType.Additive, Value = 3 });
        Effects.ExecuteEffectChange(new Effect { Target = EffectTarget.ResistanceNaturalDecay, Operator = ActionType.Additive, Value = 1 });
        Effects.ExecuteEffectChange(new Effect { Target = EffectTarget.Funds, Operator = ActionType.Additive, Value = 1, TriggersInTurns = 1 });
        Effects.ExecuteEffectChange(new Effect { Target = EffectTarget.Funds, Operator = ActionType.Multiplier, Value = 2 });
        Assert.Equal((5f, 5f, 3f, 1f), (Resources.funds, Resources.fervour, Resources.bubbleSize, Resources.resistance));
        Assert.DoesNotContain("♪ resistanceIncreased", Log);

        // Adding two to the opposition hand takes the front two queue cards, so the former third
        // card moves to the front and the queue ends with four cards.
        var third = Queue[2];
        Effects.ExecuteEffectChange(new Effect { Target = EffectTarget.OppositionHand, Operator = ActionType.Additive, Value = 2 });
        Effects.ExecuteEffectChange(new Effect { Target = EffectTarget.Hand, Operator = ActionType.Additive, Value = 2 });
        Assert.Same(third, Queue[0]);
        Assert.Equal(4, Queue.Count);
        Assert.Equal(2, Deck.Instance.Hand.Count);
    }

    [Fact]
    public void TheDayEndsOnlyFromThePlayersTurnAndWithEnoughFunds()
    {
        // Ending the player's turn during the briefing is ignored.
        GameStateController.Instance.PlayerEndTurn();
        Assert.Equal(GameState.MorningBriefing, State);

        Click("CloseButton");
        Deal("Town Hall Rally", "Op-Ed Blitz");
        Select(0);
        // With 1.5 in funds and a card selected, the day still ends without the noMoney sound and
        // returns to the briefing.
        Resources.SetFunds(1.5f);
        EndDay();
        Assert.DoesNotContain("♪ noMoney", Log);
        Assert.Equal(GameState.MorningBriefing, State);
    }

    [Fact]
    public void UpkeepIsHalfAMillionAKeptCardAndNaturalChangesStayInRange()
    {
        Click("CloseButton");
        Deal("Town Hall Rally", "Op-Ed Blitz");
        // Funding one card, then ending the day against CounterSocial, gives funds 4 and
        // resistance 1 with bubble and fervour at 0, and the turn count advances to 2.
        Click(Cards[0].Q("Funding"));
        EndDay(OppositionAction.CounterSocial);
        Assert.Equal((4f, 0f, 0f, 1f), (Resources.funds, Resources.bubbleSize, Resources.fervour, Resources.resistance));
        Assert.Equal(2, GameStateController.Instance.turnCount);
    }

    [Fact]
    public void InfamyStopsAtItsMaximum()
    {
        Click("CloseButton");
        Deal();
        // Maximum fervour would normally add infamy, so infamy already at its maximum stays there
        // and plays no increaseInfamy sound.
        Resources.SetInfamy(ResourcesController.MaxInfamy);
        Resources.SetFervor(ResourcesController.MaxFervour);
        EndDay();
        Assert.Equal(ResourcesController.MaxInfamy, Resources.infamy);
        Assert.DoesNotContain("♪ increaseInfamy", Log);
    }

    [Fact]
    public void TheQueueRevealsTheFrontmostHiddenCard()
    {
        // The second card is revealed beforehand, so the first call reveals the front card. The
        // next calls reveal the rest in order, and the fourth finds nothing hidden.
        Queue[1].Revealed = true;
        OppositionQueue.Instance.RevealNextUnrevealedCard();
        Assert.Equal(new[] { true, true, false, false }, Queue.Select(x => x.Revealed));
        OppositionQueue.Instance.RevealNextUnrevealedCard();
        OppositionQueue.Instance.RevealNextUnrevealedCard();
        OppositionQueue.Instance.RevealNextUnrevealedCard();
        Assert.All(Queue, x => Assert.True(x.Revealed));
    }

    [Fact]
    public void ASelectedCardShowsItsFundedCostAndHidesItsFundingButton()
    {
        Click("CloseButton");
        Deal("Op-Ed Blitz");
        // A funded, selected card shows its cost as "$ 6" and hides the Funding button; after a
        // discard the cost line is hidden; funding and selecting again shows "$ 1".
        Click(Cards[0].Q("Funding"));
        Select(0);
        Assert.Equal("$ 6", Cards[0].Q<Label>("CostSubtext").text);
        Assert.True(Shown(Cards[0].Q("CostSubtext")));
        Assert.False(Shown(Cards[0].Q("Funding")));
        Discard(0);
        Assert.Equal(CardSelectionState.Discarded, Deck.Instance.Hand[0].SelectionState);
        Assert.False(Shown(Cards[0].Q("CostSubtext")));
        Discard(0);
        Click(Cards[0].Q("Funding"));
        Select(0);
        Assert.Equal("$ 1", Cards[0].Q<Label>("CostSubtext").text);
    }

    [Fact]
    public void TheBriefingShowsTwoDifferentEventsThatTheInfamyAllows()
    {
        var briefing = Root.Q<MorningBriefingElement>("MorningBriefing");
        // The events are picked at random, so Load runs twenty times. Each pair must differ and
        // come from the three events this infamy allows.
        for (var i = 0; i < 20; i++)
        {
            briefing.Load();
            var titles = new[] { "Random", "Reaction" }.Select(x => briefing.Q(x).Q<Label>("Title").text).ToArray();
            Assert.NotEqual(titles[0], titles[1]);
            Assert.All(titles, x => Assert.Contains(x, new[] { "Heatwave", "Celebrity Wedding", "Market Wobble" }));
        }
    }

    [Fact]
    public void AnAdvisorWithNoCardItsInfamyAllowsBringsNothing()
    {
        // Only cards that need more than 1 infamy are kept, so closing the briefing deals nothing
        // and logs no Callout.
        Deck.Instance.allCards = Deck.Instance.allCards.Where(x => x.MinInfamyRequired > 1).ToArray();
        Click("CloseButton");
        Assert.Empty(Hand);
        Assert.DoesNotContain(Log, x => x.EndsWith("Callout"));
    }
}
