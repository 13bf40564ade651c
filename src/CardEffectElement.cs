/*
 * Draws one card effect as a target icon, a signed, coloured operand and duration and delay
 * counters that show only when positive. Rebind reads the bound Effect. Highlight and Disappear
 * change only the container's style. Item gives the bound effect to CardElement.ExecuteCard, which
 * applies it.
 */
using System;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.UIElements;

[UxmlElement]
public partial class CardEffectElement : BaseVisualElement<Effect>
{
    private VisualElement icon;
    private Label operand;
    private VisualElement durationContainer;
    private Label durationAmount;
    private VisualElement delayContainer;
    private Label delayAmount;

    public Effect Item => item;

    public CardEffectElement() : base(basePath: "Effects/CardEffectElement")
    {
        icon = container.Q("Icon");
        operand = container.Q<Label>("Operand");
        durationContainer = container.Q("DurationContainer");
        durationAmount = container.Q<Label>("DurationAmount");
        delayContainer = container.Q("DelayContainer");
        delayAmount = container.Q<Label>("DelayAmount");
    }

    protected override void Rebind()
    {
        // The icon path is built from the effect's Target, so each target needs a texture of that
        // name under Resources/Sprites/Icons.
        icon.style.backgroundImage = new StyleBackground(Resources.Load<Texture2D>($"Sprites/Icons/{item.Target}"));

        BindOperand();

        // Turn counts of zero or less hide the whole container instead of showing 0.
        if (item.LastsForTurns > 0)
        {
            durationAmount.text = item.LastsForTurns.ToString();
        }
        else
        {
            durationContainer.style.visibility = Visibility.Hidden;
        }

        if (item.TriggersInTurns > 0)
        {
            delayAmount.text = item.TriggersInTurns.ToString();
        }
        else
        {
            delayContainer.style.visibility = Visibility.Hidden;
        }
    }

    private void BindOperand()
    {
        // Additive shows a sign and the magnitude: 5 gives +5 in green and -3 gives -3 in red. 0
        // takes the red minus branch, because only values above zero count as positive.
        var num = "";
        var col = Color.black;
        switch (item.Operator)
        {
            case ActionType.Additive:
                var additiveSign = item.Value > 0 ? "+" : "-";
                num = $"{additiveSign}{Mathf.Abs(item.Value)}";
                col = item.Value > 0 ? new Color(0, .5f, 0) : new Color(.5f, 0, 0);
                break;
            case ActionType.Multiplier:
                // Multiplier is shown as a percentage: 1.5 gives 150% in green and 0.8 gives 80%
                // in red. Exactly 1 is red, because only values above 1 are green.
                num = $"{item.Value * 100}%";
                col = item.Value > 1 ? new Color(0, .5f, 0) : new Color(.5f, 0, 0);
                break;
            case ActionType.Nullifier:
                // Nullifier ignores Value and shows a fixed red symbol.
                num = "⦸";
                col = new Color(.5f, 0, 0);
                break;
            default:
                // Any other operator value throws, so each new ActionType member needs its own
                // case here.
                throw new ArgumentOutOfRangeException();
        }

        operand.text = num;
        operand.style.color = col;
    }

    public void Highlight()
    {
        container.style.backgroundColor = new Color(1, 0, 0, .2f);
    }

    public void Disappear()
    {
        container.style.opacity = 0;
    }
}
