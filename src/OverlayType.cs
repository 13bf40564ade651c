/// <summary>
/// Overlay kinds, with None meaning no overlay is shown.
/// </summary>
public enum OverlayType
{
    None,
    GameOver,
    MorningBriefing,
    Dialog
}
