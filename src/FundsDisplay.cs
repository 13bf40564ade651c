/*
 * Shows funds, upkeep and the balance after the turn as three labels. The template's Funds, Upkeep
 * and AfterTurn labels are looked up once, and Rebind formats the current item into them.
 */
using DefaultNamespace;
using UnityEngine.UIElements;

[UxmlElement]
public partial class FundsDisplay : BaseVisualElement<FundsDisplayData>
{
    private readonly Label _fundsLabel;
    private readonly Label _upkeepLabel;
    private readonly Label _afterTurnLabel;

    public FundsDisplay() : base("FundsDisplay/FundsDisplay")
    {
        _fundsLabel = container.Q<Label>("Funds");
        _upkeepLabel = container.Q<Label>("Upkeep");
        _afterTurnLabel = container.Q<Label>("AfterTurn");
    }

    protected override void Rebind()
    {
        // Each value is written between a "$" prefix and an "m" suffix, so Funds 12.5 shows
        // "$12.5m", and upkeep also gets a leading minus.
        _fundsLabel.text = $"${item.Funds}m";
        _upkeepLabel.text = $"-${item.UpkeepCost}m";
        _afterTurnLabel.text = $"${item.AfterTurn}m";
    }
    
}
