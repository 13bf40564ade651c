/// <summary>
/// Two enums: a hand card's selection state, and a funded flag.
/// </summary>
public enum CardSelectionState
{
    Neutral,
    Selected,
    Discarded
}

public enum CardFundedState
{
    Funded,
    Unfunded
}
