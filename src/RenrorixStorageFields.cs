namespace Renrorix.Blazor.UI.Controls;

/// <summary>
/// Holds key names for stored settings, such as the light-theme flag.
/// </summary>
public static class RenrorixStorageFields
{
    public const string IsLightTheme = "IsLightTheme";
}
