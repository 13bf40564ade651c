/*
 * Shows the advisor roster: Update passes the shared roster's advisors and this container to
 * GenericListRender, with AdvisorElement as the element type.
 */
using DefaultNamespace.Advisors;
using UnityEngine.UIElements;

[UxmlElement]
public partial class AdvisorListElement : BaseVisualElement
{
    public AdvisorListElement() : base(basePath: "Advisors/AdvisorListElement") { }

    public void Update()
    {
        GenericListRender<AdvisorData, AdvisorElement>(container, AdvisorRoster.Instance.advisors);
    }
}
