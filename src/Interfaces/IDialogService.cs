/*
 * Declares the dialog service contract. Dialogs lists the open dialogs and OnChange signals that
 * the list changed. Each Open overload constrains its dialog type to the base class that matches
 * what it is given: nothing, data, a result callback, or both. CloseLast and CloseAll remove
 * dialogs.
 */
using Renrorix.Blazor.UI.Controls.Modals;

namespace Renrorix.Blazor.UI.Controls.Interfaces;

public enum DialogBackground
{
    Default,
    Blur,
    Solid
}

public enum DialogPosition
{
    Center,
    Top
}

public enum ModalContainerOptionsSize
{
    Default,
    SemiLarge,
    Large,
    ExtraLarge
}

public interface IDialogService
{
    IReadOnlyList<DialogInstance> Dialogs { get; }
    event Action OnChange;
    
    void Open<TDialog>(ModalContainerOptions options = default) where TDialog : Dialog;
    void Open<TDialog, TData>(TData data, ModalContainerOptions options = default) where TDialog : DialogWithData<TData>;
    void Open<TDialog, TResult>(Action<TResult> callback, ModalContainerOptions options = default) where TDialog : DialogWithResult<TResult>;
    void Open<TDialog, TData, TResult>(TData data, Action<TResult> callback, ModalContainerOptions options = default ) where TDialog : DialogWithDataAndResult<TData, TResult>;
    
    void CloseLast();
    void CloseAll();
}
