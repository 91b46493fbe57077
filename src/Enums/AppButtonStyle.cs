namespace Renrorix.Blazor.UI.Controls.Enums;

/// <summary>
/// Size and look choices for AppButton; Normal is the default.
/// </summary>
public enum AppButtonStyle
{
    Normal,
    Small,
    SmallChip,
    SmallInverted
}
