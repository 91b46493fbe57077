/*
 * Keeps the open dialogs as a stack and raises OnChange after each change, on the caller's thread.
 * Each Open overload packs its arguments into a parameter dictionary under the keys Data and
 * Callback. These keys must match the parameter property names of the Dialog base classes, since
 * the dictionary is handed to DynamicComponent. CloseLast pops the newest entry.
 */
using Renrorix.Blazor.UI.Controls.Interfaces;
using Renrorix.Blazor.UI.Controls.Modals;

namespace Renrorix.Blazor.UI.Controls.Services;

/// <summary>
/// Keeps the open dialogs in the order opened; ModalContainer renders them.
/// </summary>
public class DialogService : IDialogService
{
    private readonly List<DialogInstance> _dialogs = [];

    public IReadOnlyList<DialogInstance> Dialogs => _dialogs;

    public event Action? OnChange;

    public void Open<TDialog>(ModalContainerOptions options = default) where TDialog : Dialog =>
        Add<TDialog>(new Dictionary<string, object>(), options);

    /// <summary>
    /// The null-forgiving data! only silences the null check, so a null data is stored as a null
    /// value.
    /// </summary>
    public void Open<TDialog, TData>(TData data, ModalContainerOptions options = default) where TDialog : DialogWithData<TData> =>
        Add<TDialog>(new Dictionary<string, object> { ["Data"] = data! }, options);

    public void Open<TDialog, TResult>(Action<TResult> callback, ModalContainerOptions options = default) where TDialog : DialogWithResult<TResult> =>
        Add<TDialog>(new Dictionary<string, object> { ["Callback"] = callback }, options);

    public void Open<TDialog, TData, TResult>(TData data, Action<TResult> callback, ModalContainerOptions options = default) where TDialog : DialogWithDataAndResult<TData, TResult> =>
        Add<TDialog>(new Dictionary<string, object> { ["Data"] = data!, ["Callback"] = callback }, options);

    public void CloseLast()
    {
        // Closing with nothing open does nothing and raises no event.
        if (_dialogs.Count > 0)
        {
            _dialogs.RemoveAt(_dialogs.Count - 1);
            OnChange?.Invoke();
        }
    }

    public void CloseAll()
    {
        if (_dialogs.Count > 0)
        {
            _dialogs.Clear();
            OnChange?.Invoke();
        }
    }

    private void Add<TDialog>(IDictionary<string, object> parameters, ModalContainerOptions options)
    {
        _dialogs.Add(new DialogInstance { Type = typeof(TDialog), Parameters = parameters, Options = options });
        OnChange?.Invoke();
    }
}
