/// <summary>
/// Plain data holder for the three amounts that FundsDisplay formats.
/// </summary>
public class FundsDisplayData
{
    public float Funds;
    public float UpkeepCost;
    public float AfterTurn;
}
