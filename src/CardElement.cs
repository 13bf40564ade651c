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
    }

    protected override void Rebind()
    {
        // Links the card back to this element, so code holding only the card can reach its view.
        item.el = this;

        title.text = item.data.name;
        icon.style.backgroundImage = new StyleBackground(item.data.Icon);
        fundCost.text = $"${item.data.FundingCost}m";

        FormatEffects();
        UpdateSelectionState();
    }

    public void FormatEffects()
    {
        GenericListRender<Effect, CardEffectElement>(effects, item.data.Effects);
    }

    /// <summary>
    /// Selected cards rise 64 px and discarded ones sink 64 px; neutral cards sit at 0.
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
    }

    /// <summary>
    /// Unfunded cards are drawn in a darker grey than funded ones.
    /// </summary>
    public void UpdateFundedState()
    {
        var col = (Color)new Color32(188, 188, 188, 255);
        if (item.FundedState == CardFundedState.Unfunded)
        {
            col = (Color)new Color32(140, 140, 140, 255);
        }

        container.style.backgroundColor = new StyleColor(col);
    }

    /// <summary>
    /// Coroutine that animates a play: lift, then each effect in turn is highlighted, applied and
    /// hidden (about 1.9 s each), then the card fades. hasBeenPlayed turns true only after every
    /// effect has been applied.
    /// </summary>
    public IEnumerator ExecuteCard()
    {
        // Offsets from the current top, so a selected card at -64 px ends at -128 px.
        container.style.top = new StyleLength(new Length(container.style.top.value.value - 64f, LengthUnit.Pixel));
        yield return new WaitForSeconds(.3f);
        SfxManager.Instance.PlaySfx(SfxBankType.PlayCard);
        // The effect elements are collected before the loop and applied in their layout order.
        var toHightlight = effects.Query<CardEffectElement>().ToList();
        foreach (var effect in toHightlight)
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
        item.hasBeenPlayed = true;
        yield return null;
    }
}
