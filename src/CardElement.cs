/*
 * Renders a card in hand and drives its visible states. Rebind fills the title, text, icon and
 * costs from the card data, links the card instance back to this element, renders its effects and
 * applies the selection state. UpdateSelectionState moves and dims the card by selection and shows
 * or hides the funding button. It then calls Update, so the funded colour and the shared funds
 * panel follow. ExecuteCard is a coroutine: it lifts the card, applies each effect in turn with
 * pauses, fades the card and marks it as played.
 */
#nullable enable
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DefaultNamespace;
using DefaultNamespace.Cards;
using DefaultNamespace.Sound;
using UnityEngine;
using UnityEngine.UIElements;

[UxmlElement]
public partial class CardElement : BaseVisualElement<CardInstance>
{
    private Label? title;
    private VisualElement? icon;
    private VisualElement? effects;
    private Label? fundCost;

    public CardInstance Card => item;

    public List<ActiveEffect> ActiveEffectCache { get; set; } = new();

    public CardElement() : base(basePath: "Card/CardElement")
    {
        container.AddManipulator(new CardManipulator(this));

        title = container.Q<Label>("Title");
        effects = container.Q<VisualElement>("Effects");
        icon = container.Q<VisualElement>("Icon");
        fundCost = container.Q<Label>("FundCost");
        _text = container.Q<Label>("Text");
        _costLabel = container.Q<Label>("CostLabel");
        _costSubtext = container.Q<Label>("CostSubtext");
        _funding = container.Q<Button>("Funding");
    }

    protected override void Rebind()
    {
        // Links the instance to its current view, and each rebind sets it again.
        item.el = this;

        // The title is wrapped in rich-text bold tags.
        title.text = $"<b>{Card.data.Title}</b>";
        _text.text = Card.data.Description;
        icon.style.backgroundImage = new StyleBackground(item.data.Icon);
        // The funding cost is shown in millions: a cost of 2 gives $2m.
        fundCost.text = $"${item.data.FundingCost}m";
        _costLabel.text = toMoney(Card.data.Cost);
        _costSubtext.text = toMoney(getDisplayCost());
        _funding.clicked += onFundingButtonClick;

        FormatEffects();
        // Through Update, this also refreshes the funded colour and the funds panel, so a rebind
        // keeps the panel in step with the hand.
        UpdateSelectionState();
    }

    public void FormatEffects()
    {
        GenericListRender<Effect, CardEffectElement>(effects, item.data.Effects);
    }

    /// <summary>
    /// Selected cards rise 64 px and discarded ones sink 64 px; neutral cards sit at 0. Then the
    /// opacity, the selected class, the funding button, the cost subtext and the funded look follow.
    /// </summary>
    public void UpdateSelectionState()
    {
        var topOffset = 0f;
        if (item.SelectionState == CardSelectionState.Discarded)
        {
            topOffset = 64f;
        }
        else if (item.SelectionState == CardSelectionState.Selected)
        {
            topOffset = -64f;
        }

        container.style.top = new StyleLength(new Length(topOffset, LengthUnit.Pixel));

        // Only discarded cards are dimmed. The switch below gives the selected class to both
        // discarded and selected cards, so both hide the funding button.
        container.style.opacity = Card.SelectionState switch
        {
            CardSelectionState.Discarded => 0.5f,
            _ => 1
        };
        switch (Card.SelectionState)
        {
            case CardSelectionState.Discarded:
            case CardSelectionState.Selected:
                container.AddToClassList("selected");
                _funding.style.display = DisplayStyle.None;
                break;
            case CardSelectionState.Neutral:
                container.RemoveFromClassList("selected");
                _funding.style.display = DisplayStyle.Flex;
                break;
            default:
                // Any selection state other than the three handled here throws.
                throw new System.ArgumentOutOfRangeException();
        }

        RenderCost();
        Update();
    }

    /// <summary>
    /// Refreshes the card's funded colour and the funds panel.
    /// </summary>
    public void Update()
    {
        UpdateFundedState();
        // FundsElement totals every card in the hand, so the panel is refreshed after any single
        // card changes.
        HUDController.Instance.fundsEl.Update();
    }

    public void UpdateFundedState()
    {
        // Unfunded cards get a darker grey (140) and every other funded state gets the lighter
        // grey (188).
        var col = (Color)new Color32(188, 188, 188, 255);
        if (item.FundedState == CardFundedState.Unfunded)
        {
            col = new Color32(140, 140, 140, 255);
        }

        container.style.backgroundColor = new StyleColor(col);
    }

    public IEnumerator ExecuteCard()
    {
        // Lifts the card a further 64 px from its current inline top, so a selected card at -64
        // ends at -128.
        container.style.top = new StyleLength(new Length(container.style.top.value.value - 64f, LengthUnit.Pixel));
        yield return new WaitForSeconds(.3f);
        SfxManager.Instance.PlaySfx(SfxBankType.PlayCard);
        // The effect elements are collected into a list first, so the loop works over a fixed set.
        var toHighlight = effects.Query<CardEffectElement>().ToList();
        // Each effect is highlighted, waits 0.7 s, is applied through EffectManager, waits 0.5 s,
        // fades and waits 0.7 s. Three effects take 5.7 s, and the 0.3 s lead-in and 0.5 s tail
        // make 6.5 s in all.
        foreach (var effect in toHighlight)
        {
            effect.Highlight();
            yield return new WaitForSeconds(.7f);
            EffectManager.Instance.ExecuteEffectChange(effect.Item);
            yield return new WaitForSeconds(.5f);
            effect.Disappear();
            yield return new WaitForSeconds(.7f);
        }
        container.style.opacity = 0;
        yield return new WaitForSeconds(.5f);
        // The played flag is set only after every effect has been applied and the card has faded.
        item.hasBeenPlayed = true;
        yield return null;
    }
}
