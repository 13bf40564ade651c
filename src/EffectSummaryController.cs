using System.Collections.Generic;
using DefaultNamespace;
using UnityEngine.UIElements;

[UxmlElement]
public partial class EffectSummaryController : BaseVisualElement
{
    public EffectSummaryController() : base(basePath: "EffectSummary/EffectSummary")
    {
        EffectManager.OnEffectSummaryUpdated += UpdateEffectSummary;
        // Renders an empty list first so the panel exists before the first summary event.
        UpdateEffectSummary(new List<EffectSummary>());
    }

    ~EffectSummaryController()
    {
        EffectManager.OnEffectSummaryUpdated -= UpdateEffectSummary;
    }

    /// <summary>
    /// The static event would keep a removed panel alive, so the handler leaves when it detaches.
    /// </summary>
    protected override void UnassignListeners()
    {
        EffectManager.OnEffectSummaryUpdated -= UpdateEffectSummary;
    }

    private void UpdateEffectSummary(List<EffectSummary> effects)
    {
        // Each summary refreshes its show states before the elements bind to it.
        effects.ForEach(x => x.UpdateShowStates());

        GenericListRender<EffectSummary, EffectSummaryElement>(container, effects);
    }
}
