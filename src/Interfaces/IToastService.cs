using Renrorix.Blazor.UI.Controls.Models.Toast;

namespace Renrorix.Blazor.UI.Controls.Interfaces;

/// <summary>
/// Contract for toast messages: callers use the Show methods, and a listener subscribes to OnShow
/// to receive each ToastData.
/// </summary>
public interface IToastService
{
    event Action<ToastData> OnShow;
    void Show(ToastData data);
    void ShowInfo(string message, TimeSpan? time = default);
    void ShowError(string message, TimeSpan? time = default);
    void ShowError(Exception ex, TimeSpan? time = default);
    void ShowInDev();
}
