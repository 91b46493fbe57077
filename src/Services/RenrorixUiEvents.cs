namespace Renrorix.Blazor.UI.Controls.Services;

/// <summary>
/// UI events shared between the host app and AppBar: the host raises them from its menu buttons and
/// its window-resize handler.
/// </summary>
public class RenrorixUiEvents
{
    public event Action? OnMainMenu;
    public event Action? OnMainWide;

    /// <summary>
    /// Width, then height.
    /// </summary>
    public event Action<int, int>? OnResize;

    public void MainMenu() => OnMainMenu?.Invoke();

    public void MainWide() => OnMainWide?.Invoke();

    public void Resize(int width, int height) => OnResize?.Invoke(width, height);
}
