/*
 * Shows the current infamy level as a number on a background colour chosen for that level.
 */
using DefaultNamespace;
using UnityEngine;
using UnityEngine.UIElements;

// ReSharper disable once CheckNamespace

[UxmlElement]
public partial class InfamyElement : BaseVisualElement
{

    private Label count;
    
    public InfamyElement() : base("Infamy/InfamyElement")
    {
        count = container.Q<Label>("Count");
        
    }

    public void UpdateInfamy()
    {
        // Both the label and the colour read the live ResourcesController value, so this must be
        // called again after infamy changes.
        count.text = ResourcesController.Instance.infamy.ToString();
        container.style.backgroundColor = new StyleColor(BackgroundColorFromInfamy(ResourcesController.Instance.infamy));
    }

    Color BackgroundColorFromInfamy(int infamy)
    {
        // Levels 1 to 5 each map to a fixed opaque colour.
        switch (infamy)
        {
            case 1:
                return new Color32(251,255,189, 255);
            case 2:
                return new Color32(0xff,0xd7,0x8d, 255);
            case 3:
                return new Color32(0xff,0x8d, 0x50, 255);
            case 4:
                return new Color32(0xff, 0x50, 0x00, 255);
            case 5:
                return new Color32(0xc8, 0, 0, 255);
        }

        // Any other level falls through to default(Color), which has all components 0, so it is
        // fully transparent.
        return default;
    }
}
