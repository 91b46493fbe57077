namespace Renrorix.Blazor.UI.Controls.Models.Toast;

public class ToastData
{
    public string? Text { get; set; }
    public string? Icon { get; set; }
    public string? LinkText { get; set; }
    public string? LinkUrl { get; set; }

    /// <summary>
    /// How long the toast stays shown.
    /// </summary>
    public TimeSpan Time { get; set; }

    public ToastType Type { get; set; }
}
