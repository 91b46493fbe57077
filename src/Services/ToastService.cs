using Renrorix.Blazor.UI.Controls.Interfaces;
using Renrorix.Blazor.UI.Controls.Models.Toast;

namespace Renrorix.Blazor.UI.Controls.Services;

/// <summary>
/// Raises OnShow for each toast; AppToastContainer shows them.
/// </summary>
public class ToastService : IToastService
{
    /// <summary>
    /// How long a toast stays when no time is given.
    /// </summary>
    public static readonly TimeSpan DefaultTime = TimeSpan.FromSeconds(4);

    public event Action<ToastData>? OnShow;

    public void Show(ToastData data) => OnShow?.Invoke(data);

    public void ShowInfo(string message, TimeSpan? time = default) =>
        Show(new ToastData { Text = message, Time = time ?? DefaultTime });

    public void ShowError(string message, TimeSpan? time = default) =>
        Show(new ToastData { Text = message, Time = time ?? DefaultTime, Type = ToastType.Error });

    public void ShowError(Exception ex, TimeSpan? time = default) => ShowError(ex.Message, time);

    public void ShowInDev() => ShowInfo("This feature is still in development.");
}
