namespace Renrorix.Blazor.UI.Controls.Interfaces;

/// <summary>
///     Overlay mode.
/// </summary>
public enum OverlayMode
{
    /// <summary>
    /// Default is zero, so an unset OverlayMode value reads as Default.
    /// </summary>
    Default,
    Focus
}
