using Renrorix.Blazor.UI.Controls.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Modals;

/// <summary>
/// Placed once in an app's layout; renders each dialog open in IDialogService over an overlay, in
/// the order opened.
/// </summary>
public class ModalContainer : ComponentBase, IDisposable
{
    [Inject]
    public IDialogService DialogService { get; set; } = null!;

    protected override void OnInitialized()
    {
        DialogService.OnChange += OnChange;

        base.OnInitialized();
    }

    /// <summary>
    /// async void because it handles a plain event, which may be raised outside the dispatcher.
    /// </summary>
    private async void OnChange()
    {
        await InvokeAsync(StateHasChanged);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        foreach (var dialog in DialogService.Dialogs)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "b-dialog-overlay");
            builder.CloseElement();

            builder.OpenElement(2, "div");
            // The key keeps each open dialog's component when a newer one is closed and another opened.
            builder.SetKey(dialog);
            var options = dialog.Options;
            builder.AddAttribute(3, "class", $"b-dialog_show b-dialog_background-{options.Background} b-dialog_position-{options.Position} b-dialog_size-{options.Size}".ToLowerInvariant());
            builder.OpenComponent<DynamicComponent>(4);
            builder.AddAttribute(5, "Type", dialog.Type);
            builder.AddAttribute(6, "Parameters", dialog.Parameters);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    public void Dispose()
    {
        DialogService.OnChange -= OnChange;
    }
}
