namespace Renrorix.Blazor.UI.Controls.Modals;

/// <summary>
/// One open dialog: the component to render, its parameters and its options.
/// </summary>
public class DialogInstance
{
    public required Type Type { get; init; }
    public required IDictionary<string, object> Parameters { get; init; }
    public ModalContainerOptions Options { get; init; }
}
