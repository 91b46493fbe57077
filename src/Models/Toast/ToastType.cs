/*
 * Toast kinds; Common is the zero value, which an unset field takes.
 */
namespace Renrorix.Blazor.UI.Controls.Models.Toast;

public enum ToastType
{
    Common,
    Error
}
