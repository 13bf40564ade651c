/*
 * Shows the player's current funds, an itemised list of projected charges and the balance that
 * results. Update reads the funds from ResourcesController and asks CalculateCosts for the charges
 * from the cards in hand. It builds one name label and one amount label for each charge, then adds
 * them to the funds to get the next balance. The lists are rebuilt from scratch on every call, and
 * CardElement.Update calls Update after any card change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.UIElements;

[UxmlElement]
public partial class FundsElement : BaseVisualElement
{
    private readonly Label _currentLabel;
    private readonly Label _nextLabel;
    private readonly VisualElement _deltaLabels;
    private readonly VisualElement _deltas;
    
    /// <summary>
    /// GREEN marks amounts of zero or more. RED_GOOD, a dark red, marks negative line items, and
    /// RED_BAD marks a negative projected balance.
    /// </summary>
    private static Color GREEN = new (0f, .75f, 0f, 1);
    private static Color RED_BAD = new (.75f, 0, 0f, 1);
    private static Color RED_GOOD = new (.3f, .1f, .1f, 1);

    /// <summary>
    /// The charge, in millions, for each neutral card left unfunded.
    /// </summary>
    private const float UNFUNDED_COST = .5f;

    public FundsElement() : base(basePath: "Funds/FundsElement")
    {
        _currentLabel = container.Q<Label>("Current");
        _nextLabel = container.Q<Label>("Next");
        _deltaLabels = container.Q("DeltaLabels");
        _deltas = container.Q("Deltas");
    }

    public void Update()
    {
        // Update player fund amount
        _currentLabel.text = $"${ResourcesController.Instance.funds}m";

        // Compute differentials
        var costs = CalculateCosts();
        
        // Compute differential labels and total
        _deltaLabels.Clear();
        // Both columns are cleared and refilled together, so each name label stays paired by
        // position with its amount.
        _deltas.Clear();
        
        foreach (var (key, value) in costs)
        {
            var keyLabel = new Label();
            keyLabel.text = key;
            keyLabel.style.fontSize = 24;
            keyLabel.style.color = new StyleColor(Color.black);
            _deltaLabels.Add(keyLabel);
            var delLabel = new Label();
            delLabel.text = value.ToString();
            // Charges are negative, so the line items here show dark red, and a zero amount would
            // show green.
            delLabel.style.color = value < 0 ? RED_GOOD : GREEN;
            delLabel.style.unityTextAlign = TextAnchor.MiddleRight;
            delLabel.style.fontSize = 24;
            _deltas.Add(delLabel);
        }

        // The sum of an empty dictionary is 0, so with no charges the next balance equals the
        // current funds. With funds of 10, selected cards costing 3 and 2 and one neutral unfunded
        // card: 10 - 5 - 0.5 = 4.5, shown as $4.5m in green.
        var next = ResourcesController.Instance.funds + costs.Sum(x => x.Value);
        _nextLabel.text = $"${Math.Round(next, 2)}m";
        _nextLabel.style.color = next < 0 ? RED_BAD : GREEN;
    }

    private Dictionary<string, float> CalculateCosts()
    {
        var costs = new Dictionary<string, float>();
        // Calculate used funds
        var usedCards = DefaultNamespace.Cards.Deck.Instance.Hand
            .Where(x => x.SelectionState == CardSelectionState.Selected)
            .ToList();
        if (usedCards.Any())
        {
            // Selected cards count their funding cost as a negative amount.
            var used = usedCards.Sum(x => -x.data.FundingCost);
            costs.Add($"Executing actions x{usedCards.Count}", used);
        }
        
        // Calculate unfunded
        var unfundedCards = DefaultNamespace.Cards.Deck.Instance.Hand
            .Where(x => x.FundedState == CardFundedState.Unfunded && x.SelectionState == CardSelectionState.Neutral)
            .ToList();
        // Only neutral unfunded cards are charged, so a selected or discarded card is left out
        // even when it is unfunded.
        if (unfundedCards.Any())
        {
            // Three such cards give -3 × 0.5 = -1.5. Each category adds its key at most once, so
            // Add never meets a duplicate.
            var unfunded = -unfundedCards.Count * UNFUNDED_COST;
            costs.Add($"Unfunded x{unfundedCards.Count} (${UNFUNDED_COST}m)", unfunded);
        }

        return costs;
    }
}
