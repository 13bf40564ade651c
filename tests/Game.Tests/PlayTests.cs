/*
 * Plays the game through its HUD, one test per player action. Most tests close the briefing, deal
 * named cards, select, fund or discard them and end the day. They then check the resources, the
 * HUD's labels, classes and styles, and the sound names, which are logged with a leading ♪.
 * Expected numbers rest on the card data and on the seed GameTest sets. The last tests drive
 * single views, the advisor roster and the music directly.
 */
using System.Linq;
using DefaultNamespace;
using DefaultNamespace.Advisors;
using DefaultNamespace.Cards;
using DefaultNamespace.Opposition;
using DefaultNamespace.Sound;
using UI;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>One test for each thing a player does, played as a player plays it.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void ANewGameOpensOnTheDayOneBriefing()
    {
        Assert.Equal((5f, 1), (Resources.funds, Resources.infamy));
        Assert.All(new[] { "BubbleMeter", "ResistanceMeter", "FervourMeter" },
            meter => Assert.Equal("0", Root.Q(meter).Q<Label>("Count").text));
        Assert.Equal(3, Root.Q("AdvisorListElement").Query<AdvisorElement>().ToList().Count);
        Assert.Equal(4, Root.Q("OppositionQueueElement").Query<OppositionActionElement>().ToList().Count);
        Assert.DoesNotContain(Queue, x => x.Revealed);
        // GameTest subscribes to the log before loading the scene, so the music started during the
        // load is already in Log.
        Assert.Contains("♪ Intensity1Bank", Log);
        var briefing = Root.Q("MorningBriefing");
        Assert.True(Shown(briefing));
        Assert.Equal("Day 1", briefing.Q<Label>("Turn").text);
        // The briefing's Random and Reaction cards must have different titles; with the fixed seed
        // this checks the same draw each run.
        Assert.NotEqual(briefing.Q("Random").Q<Label>("Title").text, briefing.Q("Reaction").Q<Label>("Title").text);
    }

    [Fact]
    public void ClosingTheBriefingBringsEachAdvisorsCard()
    {
        Click("CloseButton");
        Assert.Equal(3, Cards.Count);
        // One callout per advisor: three, the count the opening test checks.
        Assert.Equal(3, Log.Count(x => x.EndsWith("Callout")));
        // The front card's icon is named after its effect target, or DoNothing when
        // GetEffectTarget gives null. The three cards behind it must still show Unknown, and the
        // front's name must also be logged.
        var front = Queue[0].GetEffectTarget()?.ToString() ?? "DoNothing";
        Assert.Equal(new[] { front, "Unknown", "Unknown", "Unknown" },
            Root.Q("Queue").Query<OppositionActionElement>().ToList().Select(x => x.Q("Icon").style.backgroundImage.value.name));
        Assert.Contains(front, Log);
        Assert.True(Shown("EndDayButton"));
        Assert.False(Shown("MorningBriefing"));
    }

    [Fact]
    public void SelectingACardRaisesItAndListsItsEffectsUntilCancelled()
    {
        Click("CloseButton");
        Deal("Meme Campaign");
        Select(0);
        Assert.True(Cards[0].container.ClassListContains("selected"));
        // Selection raises the container by setting style.top to -64 pixels. Cancelling sets it
        // back to 0 and removes both the summary entries and the Executing actions label.
        Assert.Equal(-64, Cards[0].container.style.top.value.value);
        Assert.Equal(new[] { "SocialGrowth", "SocialGrowth" }, Summary);
        Assert.Contains(Root.Q("DeltaLabels").Query<Label>().ToList(), x => x.text == "Executing actions x1");
        Select(0);
        Assert.False(Cards[0].container.ClassListContains("selected"));
        Assert.Equal(0, Cards[0].container.style.top.value.value);
        Assert.Empty(Summary);
        Assert.DoesNotContain(Root.Q("DeltaLabels").Query<Label>().ToList(), x => x.text == "Executing actions x1");
    }

    [Fact]
    public void ADiscardedCardIsDimmedAndLeavesTheHandAtTheDayEnd()
    {
        Click("CloseButton");
        Deal("Town Hall Rally", "Op-Ed Blitz");
        Select(1);
        // Right-click toggles discard. The first dims the selected Op-Ed Blitz to 0.5 and empties
        // the summary, so discarding also cancels the selection. The second restores full opacity,
        // and the third marks it again, leaving only Town Hall Rally after the day end.
        Discard(1);
        Assert.Equal(0.5f, Cards[1].container.style.opacity.value);
        Assert.Empty(Summary);
        Discard(1);
        Assert.Equal(1f, Cards[1].container.style.opacity.value);
        Discard(1);
        EndDay();
        Assert.Equal(new[] { "Town Hall Rally" }, Hand);
        Assert.Contains("♪ discardCard", Log);
    }

    [Fact]
    public void FundingAKeptCardChangesItsColourAndTheForecast()
    {
        Click("CloseButton");
        Deal("Town Hall Rally", "Op-Ed Blitz");
        var unfundedColour = Cards[0].container.style.backgroundColor.value;
        // Both dealt cards start unfunded. Funding the first changes its background colour, lowers
        // the count to x1 and makes the Next forecast $4.5m, 0.5 under the starting $5m.
        Assert.Contains(Root.Q("DeltaLabels").Query<Label>().ToList(), x => x.text == "Unfunded x2 ($0.5m)");
        Click(Cards[0].Q("Funding"));
        Assert.NotEqual(unfundedColour, Cards[0].container.style.backgroundColor.value);
        Assert.Contains(Root.Q("DeltaLabels").Query<Label>().ToList(), x => x.text == "Unfunded x1 ($0.5m)");
        Assert.Equal("$4.5m", Root.Q<Label>("Next").text);
    }

    [Fact]
    public void EndingTheDayPlaysTheSelectedCardsOneByOneThenOpensTheNextDay()
    {
        Click("CloseButton");
        Deal("Town Hall Rally", "Op-Ed Blitz");
        Select(0);
        Select(1);
        // At funds 2 the two selected cards are not played: the state stays PlayerTurn and noMoney
        // is the last message. At 5 the same selection plays and leaves 2.5.
        Resources.SetFunds(2);
        EndDay();
        Assert.Equal(GameState.PlayerTurn, State);
        Assert.Equal("♪ noMoney", Log.Last());

        Resources.SetFunds(5);
        EndDay();
        Assert.Empty(Hand);
        // SkipWhile drops everything before the first playCard and the filter keeps only sounds.
        // The six compared are each card's play and bubbles sounds in turn, then the resistance
        // and infamy sounds.
        var sounds = Log.SkipWhile(x => x != "♪ playCard").Where(x => x.StartsWith("♪")).Take(6);
        Assert.Equal(new[] { "♪ playCard", "♪ bubbles", "♪ playCard", "♪ bubbles", "♪ resistanceIncreased", "♪ increaseInfamy" }, sounds);
        Assert.Equal((2.5f, 9f, 10f, 2f), (Resources.funds, Resources.bubbleSize, Resources.fervour, Resources.resistance));
        Assert.Equal("Day 2", Root.Q<Label>("Turn").text);
        Assert.True(Shown("MorningBriefing"));
    }

    [Fact]
    public void EffectsChangeLaterChangesAndCountDownByDay()
    {
        Click("CloseButton");
        Deal("Meme Campaign", "Donor Dinner");
        Select(0);
        Select(1);
        EndDay();
        // 4 growth at 150%, less 2 decay; funds 5 - 1.5 to play - 0.5 upkeep for the drawn card + 3 a day late.
        Assert.Equal((4f, 6f), (Resources.bubbleSize, Resources.funds));
        // Both effects outlive the day: the summary lists SocialGrowth and Funds, and the first
        // has one day left.
        Assert.Equal(new[] { "SocialGrowth", "Funds" }, Summary);
        Assert.Equal("1", Root.Q("EffectSummary").Q<Label>("DurationAmount").text);
        // With SocialGrowth active, 2 more social media growth counts at the same 150%: 4 + 2 ×
        // 1.5 = 7.
        Resources.UpdateBubbleSize(GrowthType.SocialMedia, 2);
        Assert.Equal(7f, Resources.bubbleSize);

        Click("CloseButton");
        // Each day end counts the effects down: the next leaves only SocialGrowth, and the one
        // after leaves none.
        EndDay();
        Assert.Equal(new[] { "SocialGrowth" }, Summary);
        Click("CloseButton");
        EndDay();
        Assert.Empty(Summary);
    }

    [Fact]
    public void TheOppositionCountersItsGrowthForTheDayAndCanBeSkipped()
    {
        Click("CloseButton");
        Deal("Town Hall Rally");
        Select(0);
        // CounterSpeech at the front keeps the rally's growth off the bubble, which stays at 0. It
        // also logs countered and leaves the summary empty.
        EndDay(OppositionAction.CounterSpeech);
        Assert.Equal(0f, Resources.bubbleSize);
        Assert.Contains("♪ countered", Log);
        Assert.Empty(Summary);

        Click("CloseButton");
        Deal("Town Hall Rally", "Leak the Memo");
        Select(0);
        Select(1);
        // With Leak the Memo played beside the rally, the card that was third must reach the
        // front, so both cards before it are gone. The queue is still back to four cards.
        var third = Queue[2];
        EndDay(OppositionAction.DoNothing);
        Assert.Equal(4f, Resources.bubbleSize);
        Assert.Same(third, Queue[0]);
        Assert.Equal(4, Queue.Count);
    }

    [Fact]
    public void InfamyRisesWhenFervourFillsItsMeter()
    {
        Click("CloseButton");
        Deal();
        // Each R press adds one fervour, as TheRKeyAddsOneFervour checks. The day end must then
        // raise infamy to 2, show a fervour maximum of 10, move the music to Intensity2Bank and
        // recolour the Infamy counter.
        for (var i = 0; i < 6; i++) PressKey(KeyCode.R);
        EndDay();
        Assert.Equal(2, Resources.infamy);
        Assert.Equal("2", Root.Q("Infamy").Q<Label>("Count").text);
        Assert.Equal((Color)new Color32(0xff, 0xd7, 0x8d, 255), Root.Q("Infamy").Q("Container").style.backgroundColor.value);
        Assert.Equal("/10", Root.Q("FervourMeter").Q<Label>("MaxCount").text);
        Assert.Contains("♪ Intensity2Bank", Log);
        // Thirty random draws must bring at least one card needing infamy 2 and none needing more;
        // with the fixed seed the draws repeat each run.
        for (var i = 0; i < 30; i++) Deck.Instance.DrawRandomCard();
        Assert.Contains(Deck.Instance.Hand, x => x.data.MinInfamyRequired == 2);
        Assert.DoesNotContain(Deck.Instance.Hand, x => x.data.MinInfamyRequired > 2);
    }

    [Fact]
    public void AFullBubbleWins()
    {
        Click("CloseButton");
        Deal("Stadium Tour");
        Select(0);
        // The bubble starts the day at 95 so that Stadium Tour's growth fills it.
        Resources.SetBubbleSize(GrowthType.NaturalDecay, 95, true);
        // A full bubble wins even when the resistance fills up the same day.
        Resources.SetResistance(19);
        EndDay();
        Assert.Equal(GameState.Win, State);
        Assert.True(Shown("Success"));
        Assert.False(Shown("Failure"));
        // The end screen's FinalFunds must match the HUD's Current label.
        Assert.Equal("$3m", Root.Q<Label>("FinalFunds").text);
        Assert.Equal(Root.Q<Label>("FinalFunds").text, Root.Q<Label>("Current").text);
        Assert.Contains("♪ gameWin", Log);
    }

    [Fact]
    public void FullResistanceLoses()
    {
        Click("CloseButton");
        Deal();
        // With an empty hand, resistance 19 fills up through the day end alone, and FinalFunds is
        // still the starting $5m.
        Resources.SetResistance(19);
        EndDay();
        Assert.Equal(GameState.GameOver, State);
        Assert.True(Shown("Failure"));
        Assert.False(Shown("Success"));
        Assert.Equal("$5m", Root.Q<Label>("FinalFunds").text);
        Assert.Contains("♪ gameOver", Log);
    }

    [Fact]
    public void PlayAgainStartsANewGameAndExitGameQuits()
    {
        var quit = false;
        // The flag records Application.quitting, which clicking ExitGame on the game-over screen
        // must raise.
        Application.quitting += () => quit = true;
        Click("CloseButton");
        Resources.SetResistance(19);
        EndDay();
        Click("ExitGame");
        Assert.True(quit);

        Click("PlayAgain");
        Assert.Equal((0f, 5f, 1), (Resources.resistance, Resources.funds, GameStateController.Instance.turnCount));
        Assert.Empty(Hand);
        Assert.False(Shown("GameOver"));
        Assert.Equal("Day 1", Root.Q<Label>("Turn").text);
        Assert.Equal("$5m", Root.Q<Label>("Current").text);
    }

    [Fact]
    public void TheTutorialDialogAndADialogWithACallback()
    {
        Click("CloseButton");
        Click("ShowTutorial");
        var dialog = Root.Q<DialogController>("Dialog");
        Assert.Equal(UnityEngine.Resources.Load<TextAsset>("Tutorial").text, dialog.Q<Label>("Message").text);
        Assert.Equal("Got it", dialog.Q<Button>("ConfirmButton").text);
        Assert.False(Shown("CancelButton"));
        Click("ConfirmButton");
        Assert.False(Shown("Dialog"));

        // answer starts null, so Assert.False and Assert.True pass only once the callback has run,
        // with false on cancel and true on confirm.
        bool? answer = null;
        HUDController.Instance.DisplayDialog("Sure?", "Really?", x => answer = x);
        Click("CancelButton");
        Assert.False(answer);
        HUDController.Instance.DisplayDialog("Sure?", "Really?", x => answer = x);
        Click("ConfirmButton");
        Assert.True(answer);
    }

    [Fact]
    public void TheRKeyAddsOneFervour()
    {
        // No CloseButton click comes first, so R must work while the briefing is still open.
        PressKey(KeyCode.R);
        Assert.Equal(1f, Resources.fervour);
        Assert.Equal("1", Root.Q("FervourMeter").Q<Label>("Count").text);
    }

    [Fact]
    public void TheAdvisorListFollowsHiringAndFiring()
    {
        var advisor = AdvisorRoster.Instance.allAdvisors[0];
        // Hiring adds a fourth element to the three shown at the start, and firing the same
        // advisor takes it away again.
        AdvisorRoster.Instance.HireAdvisor(advisor);
        Assert.Equal(4, Root.Q("AdvisorListElement").Query<AdvisorElement>().ToList().Count);
        AdvisorRoster.Instance.FireAdvisor(advisor);
        Assert.Equal(3, Root.Q("AdvisorListElement").Query<AdvisorElement>().ToList().Count);
    }

    [Fact]
    public void TheViewsNothingOpensShowTheirData()
    {
        var funds = new FundsDisplay();
        // Amounts print in millions, without decimals when the amount is whole, and the upkeep
        // gets a leading minus: 12.5, 1.5 and 11 show as $12.5m, -$1.5m and $11m.
        funds.SetData(new FundsDisplayData { Funds = 12.5f, UpkeepCost = 1.5f, AfterTurn = 11 });
        Assert.Equal(new[] { "$12.5m", "-$1.5m", "$11m" }, new[] { "Funds", "Upkeep", "AfterTurn" }.Select(x => funds.Q<Label>(x).text));

        var summary = new EffectSummary(new ActiveEffect(new Effect
            { Target = EffectTarget.Funds, Operator = ActionType.Multiplier, Value = 2, LastsForTurns = 3 }));
        summary.UpdateShowStates();
        var typeSummary = new EffectTypeSummaryController();
        typeSummary.SetData(summary);
        // The view goes under Root before the frame runs, because Shown below searches from Root
        // down.
        Root.Add(typeSummary);
        Runtime.Frame();
        // A Multiplier effect of 2 for 3 turns fills TargetName, Multiplier and TurnsRemain, and
        // only the multiplier's container is shown.
        Assert.Equal(new[] { "Funds", "2", "3" }, new[] { "TargetName", "Multiplier", "TurnsRemain" }.Select(x => typeSummary.Q<Label>(x).text));
        Assert.True(Shown(typeSummary.Q("MultiplierContainer")));
        Assert.False(Shown(typeSummary.Q("AdditiveContainer")));
        Assert.False(Shown(typeSummary.Q("NullifierContainer")));

        var bubble = new GameObject("Bubble").AddComponent<BubbleController>();
        bubble.UpdateSize(0.5f);
        bubble.UpdateSize(0.5f);
        Assert.Equal(new Vector3(1, 1, 1), bubble.transform.localScale);
    }

    [Fact]
    public void TheMusicFadesToTheIntensityAndANewTrackFollowsOneThatEnded()
    {
        var music = BgmController.Instance.GetComponent<AudioSource>();
        Assert.Equal("Intensity1Bank", music.clip.name);
        Resources.SetInfamy(3);
        // One frame after infamy 3, the old track is fading: its volume is below full and the clip
        // is still Intensity1Bank. Running until idle finishes the change to Intensity3Bank at
        // full volume.
        Runtime.Frame();
        Assert.True(music.volume < 1);
        Assert.Equal("Intensity1Bank", music.clip.name);
        Runtime.RunUntilIdle();
        Assert.Equal("Intensity3Bank", music.clip.name);
        Assert.True(music.volume >= 1);

        Log.Clear();
        // Runs 61 seconds of frames whatever Time.deltaTime is; at 0.02 that is 3050 frames.
        // Exactly one message must be logged in that time: Intensity3Bank starting again.
        for (var i = 0; i < 61 / Time.deltaTime; i++) Runtime.Frame();
        Assert.Equal("♪ Intensity3Bank", Assert.Single(Log));

        // A new intensity while the last fade is fading in.
        Resources.SetInfamy(2);
        for (var i = 0; i < 1.5f / Time.deltaTime; i++) Runtime.Frame();
        // The later intensity wins: three seconds after infamy 1, the music is on Intensity1Bank
        // at full volume.
        Resources.SetInfamy(1);
        for (var i = 0; i < 3 / Time.deltaTime; i++) Runtime.Frame();
        Assert.Equal("Intensity1Bank", music.clip.name);
        Assert.True(music.volume >= 1);
    }
}
