/*
 * Shows one advisor as a portrait and a type icon. Rebind fills both from the bound AdvisorData
 * and changes only the backgrounds it finds images for.
 */
using DefaultNamespace.Advisors;
using UnityEngine;
using UnityEngine.UIElements;

[UxmlElement]
public partial class AdvisorElement : BaseVisualElement<AdvisorData>
{
    private readonly VisualElement _portrait;
    private readonly VisualElement _type;

    public AdvisorElement() : base(basePath: "Advisors/AdvisorElement")
    {
        _portrait = container.Q("Portrait");
        _type = container.Q("Type");
    }

    protected override void Rebind()
    {
        // Unity objects convert to bool, so when there is no portrait the template's own
        // background stays.
        if (item.Portrait)
        {
            _portrait.style.backgroundImage = new StyleBackground(item.Portrait);
        }

        // The icon path comes from the advisor's Type, so each type needs a texture of that name
        // under Resources/Sprites/Icons.
        var typeBackground = Resources.Load<Texture2D>($"Sprites/Icons/{item.Type}");
        if (typeBackground)
        {
            _type.style.backgroundImage = new StyleBackground(typeBackground);
        }
    }
}
