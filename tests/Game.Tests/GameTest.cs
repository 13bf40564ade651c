/*
 * Base class for the play tests. Each test's construction seeds Unity's random generator, starts
 * collecting every logged message in Log and loads the scene, and Dispose stops the collecting.
 * Clicks and key presses run the runtime until idle before they return, so a test can assert on
 * the result straight away. The static properties read the game through the singletons' Instance
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DefaultNamespace;
using DefaultNamespace.Cards;
using DefaultNamespace.Opposition;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;
using Screen = UnityEngine.UIElements.Screen;

// Unity's singletons are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the scene as the player does, and drives it with clicks on the HUD's elements.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new();

    protected GameTest()
    {
        UnityEngine.Random.InitState(7);
        // Subscribed before Scene.Load so that messages logged while the scene loads, such as the
        // first music track, reach Log.
        Application.logMessageReceived += OnLog;
        Scene.Load();
    }

    /// <summary>
    /// logMessageReceived is a static event, so without this each finished test's handler would
    /// keep filling its list.
    /// </summary>
    public void Dispose() => Application.logMessageReceived -= OnLog;

    private void OnLog(string text, string stackTrace, LogType type) => Log.Add(text);

    protected static VisualElement Root => HUDController.Instance.hudDoc.rootVisualElement;
    protected static ResourcesController Resources => ResourcesController.Instance;
    protected static GameState State => GameStateController.Instance.state;
    protected static List<OppositionQueueCard> Queue => OppositionQueue.Instance.Cards;
    protected static List<CardElement> Cards => Root.Q("Hand").Query<CardElement>().ToList();
    protected static string[] Hand => Deck.Instance.Hand.Select(x => x.data.Title).ToArray();

    protected static string[] Summary =>
        Root.Q("EffectSummary").Query<EffectSummaryElement>().ToList().Select(x => x.Q<Label>("Title").text).ToArray();

    /// <summary>
    /// An element counts only if it and every ancestor are displayed and visible and it has a name
    /// or text, as Screen.Shown decides.
    /// </summary>
    protected static bool Shown(VisualElement el) => Screen.Shown(Root).Any(x => x.element == el);
    protected static bool Shown(string name) => Screen.Shown(Root).Any(x => x.element.name == name);

    protected static void Click(VisualElement el, int button = 0)
    {
        Screen.Click(el, button);
        Runtime.RunUntilIdle();
    }

    protected static void Click(string name) => Click(Root.Q(name));
    /// <summary>
    /// Both click the card's Title: the left button selects it and button 1, the right, discards
    /// it.
    /// </summary>
    protected static void Select(int card) => Click(Cards[card].Q("Title"));
    protected static void Discard(int card) => Click(Cards[card].Q("Title"), 1);

    protected static void PressKey(KeyCode key)
    {
        Input.Press(key);
        Runtime.RunUntilIdle();
    }

    /// <summary>Replaces the hand with the named cards.</summary>
    protected static void Deal(params string[] titles)
    {
        Deck.UpdateHand(() => Deck.Instance.Hand.Clear());
        // Every title must name a card in allCards, or First throws; Deal() with no titles leaves
        // an empty hand.
        Deck.Instance.DrawCards(titles.Select(t => Deck.Instance.allCards.First(x => x.Title == t)).ToList());
    }

    /// <summary>Ends the day with the given opposition card at the front of the queue.</summary>
    protected static void EndDay(OppositionAction opposition = OppositionAction.DoNothing)
    {
        // Queue must hold at least one card here.
        Queue[0].Action = opposition;
        Click("EndDayButton");
    }
}
