/*
 * A MonoBehaviour singleton that wires the HUD's UIDocument to game state when it wakes. Bind
 * looks up the named elements in the document. It gives the Top group the ResourcesController as
 * its data source and binds each meter's Count to a resource field. It also hooks the end-day and
 * tutorial buttons. Other code reaches the HUD through Instance to update the fervour cap, the
 * bubble size and the end-day button, and to show dialogs through the overlay pane.
 */
using System;
using DefaultNamespace;
using DefaultNamespace.Opposition;
using Unity.Properties;
using UnityEngine;
using UnityEngine.UIElements;

[RequireComponent(typeof(UIDocument))]
public class HUDController : MonoBehaviour
{
    public static HUDController Instance { get; private set; }
    public UIDocument hudDoc;
    public TextAsset tutorialText;
    private VisualElement hudRoot => hudDoc.rootVisualElement;
    
    private CountMeterElement bubbleMeter;
    private CountMeterElement resistanceMeter;
    public CountMeterElement fervourMeter;
    
    public OverlayPaneController overlayPaneController;
    
    private Button endDayButton;

    public HandElement handEl;
    public InfamyElement infamyEl;
    public OppositionQueueElement oppositionQueueElement;
    public FundsElement fundsEl;
    public AdvisorListElement advisorListEl;
    Button showTutorialButton;
    
    
    public VisualElement bubble;
    
    private void Awake()
    {
        // Only the first instance is kept in Instance; any later one schedules its own GameObject
        // for destruction.
        if (Instance == null)
            Instance = this;
        else
            Destroy(gameObject);
        Bind();
    }

    private void Bind()
    {
        // BIND ALL
        overlayPaneController = hudRoot.Q<OverlayPaneController>("OverlayPaneController");
        VisualElement topGroup = hudRoot.Q<VisualElement>("Top");
        // attach game state
        topGroup.dataSource = ResourcesController.Instance;
        bubbleMeter = hudRoot.Q<CountMeterElement>("BubbleMeter");
        resistanceMeter = hudRoot.Q<CountMeterElement>("ResistanceMeter");
        fervourMeter = hudRoot.Q<CountMeterElement>("FervourMeter");
        SetupMeters();
        
        endDayButton = hudRoot.Q<Button>("EndDayButton");
        // Clicking the button calls PlayerEndTurn directly; OnDestroy removes the same method
        // group.
        endDayButton.clicked += GameStateController.Instance.PlayerEndTurn;
        
        handEl = hudRoot.Q<HandElement>("Hand");
        
        infamyEl = hudRoot.Q<InfamyElement>("Infamy");
        infamyEl.UpdateInfamy();

        oppositionQueueElement = hudRoot.Q<OppositionQueueElement>("OppositionQueueElement");
        
        fundsEl = hudRoot.Q<FundsElement>("Funds");

        advisorListEl = hudRoot.Q<AdvisorListElement>("AdvisorListElement");

        bubble = hudRoot.Q<VisualElement>("Bubble");
        
        showTutorialButton = hudRoot.Q<Button>("ShowTutorial");
        // When no tutorial asset is assigned, the dialog shows a placeholder message instead. The
        // callback is null, so the answer is ignored.
        showTutorialButton.clicked += () => DisplayDialog("Tutorial", tutorialText!=null? tutorialText.text: "Missing Text!!!!", null, "Got it");
    }

    void SetupMeters()
    {
        bubbleMeter.SetBinding(nameof(bubbleMeter.Count), new DataBinding
        {
            dataSourcePath = new PropertyPath(nameof(ResourcesController.bubbleSize))
        });
        resistanceMeter.SetBinding(nameof(resistanceMeter.Count), new DataBinding
        {
            dataSourcePath = new PropertyPath(nameof(ResourcesController.resistance))
        });
        fervourMeter.SetBinding(nameof(fervourMeter.Count), new DataBinding
        {
            dataSourcePath = new PropertyPath(nameof(ResourcesController.fervour))
        });
      
        
       
        // Only Count is bound, so the fervour maximum is set by hand here and through later calls
        // to UpdateFervourLimit.
        UpdateFervourLimit();
    }

    public void UpdateFervourLimit()
    {
        // The fervour cap is five per infamy level, so infamy 3 allows 15. It is not bound, so
        // callers must re-run this when infamy changes.
        fervourMeter.MaxCount = ResourcesController.Instance.infamy*5;
    }

    public void ToggleEndDayButton(bool toggle)
    {
        // Display None removes the button from layout entirely, rather than only hiding it.
        endDayButton.style.display = toggle ? DisplayStyle.Flex : DisplayStyle.None;
    }

    private void OnDestroy()
    {
        endDayButton.clicked -= GameStateController.Instance.PlayerEndTurn;
    }

    #region Overlays

    public void DisplayDialog(string title, string msg, Action<bool> callback = null, string yesText = "OK", string noText = "Cancel")
    {
        // The dialog's data is set before the overlay is activated, so the dialog opens with this
        // content.
        overlayPaneController.GetOverlayInstance<DialogController>(OverlayType.Dialog)
                .SetData(new DialogData
                {
                    title = title,
                    message = msg,
                    callback = callback,
                    yesText = yesText,
                    noText = noText
                });
            overlayPaneController.SetActiveOverlay(OverlayType.Dialog);
    }
    #endregion

    public void UpdateBubble(float percentage)
    {
        // The fraction is mapped to a square of up to 1000 pixels, so 0.25 gives 250 by 250.
        bubble.style.width = new StyleLength(new Length(percentage * 1000, LengthUnit.Pixel));
        bubble.style.height = new StyleLength(new Length(percentage * 1000, LengthUnit.Pixel));
    }
    
}
