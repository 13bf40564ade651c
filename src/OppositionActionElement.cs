/*
 * Draws one opposition queue card as an icon. Rebind links the card back to this element and shows
 * either a generic unknown icon or one named after the card's effect target. The card at the front
 * of the queue is drawn larger.
 */
using DefaultNamespace;
using DefaultNamespace.Opposition;
using UnityEngine;
using UnityEngine.UIElements;

// ReSharper disable once CheckNamespace

[UxmlElement]
public partial class OppositionActionElement : BaseVisualElement<OppositionQueueCard>
{
    private readonly VisualElement _icon;
    public OppositionActionElement() : base("OppositionQueue/OppositionActionElement")
    {
        _icon = container.Q("Icon");
    }

    protected override void Rebind()
    {
        // Stores this element on the card so that code holding the card can reach its visual.
        item.el = this;
        if (!item.Revealed)
        {
            _icon.style.backgroundImage = new StyleBackground(Resources.Load<Texture2D>("Sprites/Icons/Unknown"));
        }
        else
        {
            // The sprite name comes from the effect target's ToString, and "DoNothing" is used
            // when there is no target.
            var icon = Resources.Load<Texture2D>("Sprites/Icons/" + (item.GetEffectTarget()?.ToString() ?? "DoNothing"));
            Debug.Log(icon);
            _icon.style.backgroundImage = new StyleBackground(icon);
        }

        
        // Only the card at index 0 gets these fixed sizes, 64 pixels for the card and 40 for the
        // icon. This method sets no size for other positions.
        if (OppositionQueue.Instance.Cards.IndexOf(item) == 0)
        {
            container.style.width = new Length(64, LengthUnit.Pixel);
            container.style.height = new Length(64, LengthUnit.Pixel);
            _icon.style.width = new Length(40, LengthUnit.Pixel);
            _icon.style.height = new Length(40, LengthUnit.Pixel);
        }
    }
}
