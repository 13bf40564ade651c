/*
 * Shows an EffectSummary's title, multiplier, additive and nullifier parts and remaining turns
 * through UI Toolkit data binding, not through values copied in code. Rebind makes the bound
 * summary the container's dataSource and binds each label and container to a property path on it.
 * Child elements that have no data source of their own inherit the container's. That lets later
 * changes to those properties reach the UI through the binding system, with no further call here.
 */
using DefaultNamespace;
using UnityEngine.UIElements;

[UxmlElement]
public partial class EffectTypeSummaryController : BaseVisualElement<EffectSummary>
{
    private readonly Label _targetName;
    private readonly VisualElement _multiplierContainer;
    private readonly Label _multiplier;
    private readonly VisualElement _additiveContainer;
    private readonly Label _additive;
    private readonly VisualElement _nullifierContainer;
    private readonly Label _turnsRemain;

    public EffectTypeSummaryController() : base(basePath: "EffectSummary/EffectTypeSummary")
    {
        _targetName = container.Q<Label>("TargetName");
        _multiplierContainer = container.Q("MultiplierContainer");
        _multiplier = container.Q<Label>("Multiplier");
        _additiveContainer = container.Q("AdditiveContainer");
        _additive = container.Q<Label>("Additive");
        _nullifierContainer = container.Q("NullifierContainer");
        _turnsRemain = container.Q<Label>("TurnsRemain");
    }

    protected override void Rebind()
    {
        // The base Rebind runs first. Each SetBinding below replaces any binding already set on
        // the same element property, so repeated rebinds do not stack.
        base.Rebind();
        // All the property paths below resolve against this object, so each name must match a
        // property on EffectSummary.
        container.dataSource = item;
        _targetName.SetBinding("text", new DataBinding
        {
            dataSourcePath = new ("Title")
        });
        // Display is bound directly, so ShowMultiplier, like ShowAdditive and ShowNullifier, must
        // give a value that the binding can turn into a display style.
        _multiplierContainer.SetBinding("style.display", new DataBinding
        {
            dataSourcePath = new ("ShowMultiplier")
        });
        _multiplier.SetBinding("text", new DataBinding
        {
            dataSourcePath = new ("Multiplier")
        });
        _additiveContainer.SetBinding("style.display", new DataBinding
        {
            dataSourcePath = new ("ShowAdditive")
        });
        _additive.SetBinding("text", new DataBinding
        {
            dataSourcePath = new ("Additive")
        });
        _nullifierContainer.SetBinding("style.display", new DataBinding
        {
            dataSourcePath = new ("ShowNullifier")
        });
        _turnsRemain.SetBinding("text", new DataBinding
        {
            dataSourcePath = new ("ForTurns")
        });
    }
}
