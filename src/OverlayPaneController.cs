/*
 * Switches a full-screen pane between a game-over view, a morning briefing, a dialog or nothing.
 * The constructor looks up each overlay in the loaded template and starts with the pane hidden.
 * SetActiveOverlay hides every overlay and then shows the one asked for. GetOverlayInstance
 * returns the element the constructor looked up.
 */
using System.Collections.Generic;
using UnityEngine.UIElements;

[UxmlElement]
public class OverlayPaneController : BaseVisualElement
{
    private readonly Dictionary<OverlayType, VisualElement> _overlays = new();

    public OverlayPaneController() : base("OverlayPane/OverlayPane")
    {
        _overlays[OverlayType.GameOver] = container.Q<VisualElement>("GameOver");
        _overlays[OverlayType.MorningBriefing] = container.Q<MorningBriefingElement>("MorningBriefing");
        _overlays[OverlayType.Dialog] = container.Q<VisualElement>("Dialog");
        SetActiveOverlay(OverlayType.None);
    }

    public void SetActiveOverlay(OverlayType overlay)
    {
        // None also hides the whole container, not just every overlay.
        container.style.display = overlay == OverlayType.None ? DisplayStyle.None : DisplayStyle.Flex;

        // Hide everything
        foreach (var elpair in _overlays)
        {
            elpair.Value.style.display = DisplayStyle.None;
        }

        // Then display the one that matters
        switch (overlay)
        {
            case OverlayType.GameOver:
                _overlays[OverlayType.GameOver].style.display = DisplayStyle.Flex;
                break;
            case OverlayType.MorningBriefing:
                var mbe = _overlays[OverlayType.MorningBriefing] as MorningBriefingElement;
                mbe.style.display = DisplayStyle.Flex;
                // The briefing reloads each time it is shown, not once at construction.
                mbe.Load();
                break;
            case OverlayType.Dialog:
                _overlays[OverlayType.Dialog].style.display = DisplayStyle.Flex;
                break;
            case OverlayType.None:
                break;
            default:
                throw new System.ArgumentOutOfRangeException(nameof(overlay), overlay, null);
        }
    }

    public T GetOverlayInstance<T>(OverlayType overlay) where T : VisualElement
    {
        // None has no entry, so asking for it throws; asking for a type that does not match
        // returns null.
        return _overlays[overlay] as T;
    }

    [System.Serializable]
    public new class UxmlSerializedData : VisualElement.UxmlSerializedData
    {
        public override object CreateInstance() => new OverlayPaneController();
    }
}
