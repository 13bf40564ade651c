/*
 * Draws one effect summary entry: a title, an icon looked up by that title, a signed, coloured
 * operand, and duration and delay counters that show only when positive. The operand follows the
 * same rules as CardEffectElement. Highlight and Disappear change only the container's style.
 */
using System;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.UIElements;

[UxmlElement]
public partial class EffectSummaryElement : BaseVisualElement<EffectSummary>
{
    private Label title;
    private VisualElement icon;
    private Label operand;
    private VisualElement durationContainer;
    private Label durationAmount;
    private VisualElement delayContainer;
    private Label delayAmount;

    public EffectSummary Item => item;

    public EffectSummaryElement() : base(basePath: "EffectSummary/EffectSummaryElement")
    {
        icon = container.Q("Icon");
        title = container.Q<Label>("Title");
        operand = container.Q<Label>("Operand");
        durationContainer = container.Q("DurationContainer");
        durationAmount = container.Q<Label>("DurationAmount");
        delayContainer = container.Q("DelayContainer");
        delayAmount = container.Q<Label>("DelayAmount");
    }

    protected override void Rebind()
    {
        title.text = item.Title;
        // Unlike the card effect view, the icon path uses the summary's Title, so each title needs
        // a texture of that name under Resources/Sprites/Icons.
        icon.style.backgroundImage = new StyleBackground(Resources.Load<Texture2D>($"Sprites/Icons/{item.Title}"));

        BindOperand();

        // A ForTurns or InTurns of zero or less hides its container instead of showing 0.
        if (item.ForTurns > 0)
        {
            durationAmount.text = item.ForTurns.ToString();
        }
        else
        {
            durationContainer.style.visibility = Visibility.Hidden;
        }

        if (item.InTurns > 0)
        {
            delayAmount.text = item.InTurns.ToString();
        }
        else
        {
            delayContainer.style.visibility = Visibility.Hidden;
        }
    }

    private void BindOperand()
    {
        var num = "";
        var col = Color.black;
        switch (item.Operator)
        {
            case ActionType.Additive:
                // Additive: 2 shows +2 in green and -4 shows -4 in red. 0 takes the red branch
                // with a minus sign.
                var additiveSign = item.Value > 0 ? "+" : "-";
                num = $"{additiveSign}{Mathf.Abs(item.Value)}";
                col = item.Value > 0 ? new Color(0, .5f, 0) : new Color(.5f, 0, 0);
                break;
            case ActionType.Multiplier:
                // Multiplier: 0.5 shows 50% in red and 2 shows 200% in green. Only values above 1
                // are green.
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
