/*
 * Toast layout choices; Default is the zero value, which an unset field takes.
 */
namespace Renrorix.Blazor.UI.Controls.Models.Toast;

public enum ToastLayout
{
    Default,
    Large
}
