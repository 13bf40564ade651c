/*
 * Shows a daily briefing with a day number and two different random events. The constructor caches
 * the title and description labels inside the Random and Reaction sections and hooks the close
 * button. Load fills the labels from event assets that the current infamy allows. Closing advances
 * the game state.
 */
using System.Linq;
using DefaultNamespace;
using DefaultNamespace.RandomEvents;
using UnityEngine;
using UnityEngine.UIElements;

[UxmlElement]
public partial class MorningBriefingElement : BaseVisualElement
{
    private readonly Button _closeButton;
    private Label randomTitle;
    private Label randomDescription;
    private Label reactionTitle;
    private Label reactionDescription;
    private Label turnLabel;

    public MorningBriefingElement() : base("MorningBriefing/MorningBriefing")
    {
        _closeButton = container.Q<Button>("CloseButton");
        _closeButton.clicked += CloseButtonClicked;

        VisualElement randomEl = container.Q<VisualElement>("Random");
        randomTitle = randomEl.Q<Label>("Title");
        randomDescription = randomEl.Q<Label>("Description");

        VisualElement reactionEl = container.Q<VisualElement>("Reaction");
        reactionTitle = reactionEl.Q<Label>("Title");
        reactionDescription = reactionEl.Q<Label>("Description");

        turnLabel = container.Q<Label>("Turn");
    }

    public void Load()
    {
        //load events
        turnLabel.text = $"Day {GameStateController.Instance.turnCount}";

        // Loads every RandomEventData asset under that Resources path and keeps only those whose
        // MinInfamyRequired is at most the current infamy. At infamy 2, events that need 3 are
        // excluded.
        var events = Resources.LoadAll<RandomEventData>("Data/Random Events").Where(x => x.MinInfamyRequired <= ResourcesController.Instance.infamy).ToList();

        
        //generate random event
        var randomEvent = events[Random.Range(0, events.Count)];
        // Removing the first pick means the reaction event is drawn from the rest, so the two
        // cards never show the same event.
        events.Remove(randomEvent);
        randomTitle.text = randomEvent.Title;
        randomDescription.text = randomEvent.Description;

        var reactionEvent = events[Random.Range(0, events.Count)];
        reactionTitle.text = reactionEvent.Title;
        reactionDescription.text = reactionEvent.Description;


        
    }

    ~MorningBriefingElement()
    {
        _closeButton.clicked -= CloseButtonClicked;
    }

    private void CloseButtonClicked()
    {
        // Closing the briefing advances the game to its next state rather than only hiding the
        // panel.
        GameStateController.Instance.NextState();
    }
}
