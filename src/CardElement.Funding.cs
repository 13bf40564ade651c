/*
 * Holds the per-play card model and the funding half of the card element. Funded and selection
 * state live on CardInstance. Clicking the funding button flips funding, drops any selection and
 * the effects that selection added, then redraws the cost. The cost is shown only while the card
 * is selected.
 */
using System;
using System.Collections.Generic;
using DefaultNamespace;
using DefaultNamespace.Cards;
using UnityEngine;
using UnityEngine.UIElements;

public delegate void CardSelectionChanged(CardInstance card);

[Serializable]
/// <summary>
/// Model per card play
/// </summary>
public class CardInstance
{
    public CardData data;
    public CardFundedState FundedState = CardFundedState.Unfunded;
    public CardSelectionState SelectionState;
    public bool hasBeenPlayed;
    public CardElement el;

    public CardInstance(CardData data)
    {
        this.data = data;
    }

    /// <summary>
    /// Adds each of the card's effects to the effect manager and marks the card as played.
    /// </summary>
    public void PlayOld()
    {
        foreach (var effect in data.Effects)
        {
            EffectManager.Instance.AddEffect(effect);
        }

        hasBeenPlayed = true;
    }
}

/// <summary>
/// Visual element of a card which shows a title, description, and cost. The constructor, Card,
/// ActiveEffectCache, Rebind and UpdateSelectionState are in CardElement.cs.
/// </summary>
public partial class CardElement : BaseVisualElement<CardInstance>
{
    private readonly Label _costLabel;
    private readonly Label _costSubtext;
    private readonly Button _funding;
    private readonly Label _text;
    public readonly float CostFactor = 5.0f;
    private bool _expanded;

    public enum ButtonState
    {
        Confirm,
        Cancel
    }

    /// <summary>
    /// Selected and Discarded cards both offer Cancel; Neutral and any other state offer queuing
    /// for play.
    /// </summary>
    public string ActionButtonText =>
        Card.SelectionState switch
        {
            CardSelectionState.Selected => "Cancel",
            CardSelectionState.Discarded => "Cancel",
            _ => "Queue for play"
        };

    private void onFundingButtonClick()
    {
        // Only Funded and Unfunded are handled; any other value throws before the selection state
        // is touched.
        Card.FundedState = Card.FundedState switch
        {
            CardFundedState.Funded => CardFundedState.Unfunded,
            CardFundedState.Unfunded => CardFundedState.Funded,
            _ => throw new ArgumentOutOfRangeException(nameof(Card.FundedState))
        };
        // Changing funding deselects the card, so the effects added on selection are removed and
        // the cache emptied for the next selection.
        Card.SelectionState = CardSelectionState.Neutral;

        foreach (var activeEffect in ActiveEffectCache)
            EffectManager.Instance.RemoveEffect(activeEffect);
        ActiveEffectCache.Clear();

        RenderCost();
        Update();
    }

    private string toMoney(int money)
    {
        return $"$ {money}";
    }

    public void RenderCost()
    {
        // The subtext is hidden through visibility rather than display, so the label keeps its
        // layout space when the card is not selected.
        if (Card.SelectionState == CardSelectionState.Selected)
        {
            _costSubtext.text = toMoney(getDisplayCost());
            _costSubtext.style.visibility = Visibility.Visible;
        }
        else
        {
            _costSubtext.style.visibility = Visibility.Hidden;
        }
    }

    private int getDisplayCost()
    {
        // Funding doubles the base cost and unfunded halves it with integer division: a cost of 7
        // shows $ 14 funded and $ 3 unfunded.
        return Card.FundedState switch
        {
            CardFundedState.Funded => Card.data.Cost*2,
            CardFundedState.Unfunded => Card.data.Cost/2,
            _ => throw new ArgumentOutOfRangeException(nameof(Card.FundedState))
        };
    }
}
