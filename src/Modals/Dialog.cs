using Renrorix.Blazor.UI.Controls.Interfaces;
using Microsoft.AspNetCore.Components;

namespace Renrorix.Blazor.UI.Controls.Modals;

/// <summary>
/// Base of a dialog component opened through IDialogService.
/// </summary>
public abstract class Dialog : ComponentBase
{
    [Inject]
    public IDialogService DialogService { get; set; } = null!;

    /// <summary>
    /// The open dialog a user can reach is always the newest, so closing it is CloseLast.
    /// </summary>
    protected void Close() => DialogService.CloseLast();
}

public abstract class DialogWithData<TData> : Dialog
{
    [Parameter]
    public TData Data { get; set; } = default!;
}

public abstract class DialogWithResult<TResult> : Dialog
{
    [Parameter]
    public Action<TResult>? Callback { get; set; }

    /// <summary>
    /// Closes the dialog, then hands the result to Callback.
    /// </summary>
    protected void Close(TResult result)
    {
        Close();
        Callback?.Invoke(result);
    }
}

public abstract class DialogWithDataAndResult<TData, TResult> : DialogWithResult<TResult>
{
    [Parameter]
    public TData Data { get; set; } = default!;
}
