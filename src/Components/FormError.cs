/*
 * Shows Error.Message in a centered div when Error is set. The style block that colors .error with
 * --color_error is emitted even when Error is null.
 */
using Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components;

public class FormError : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (Error != null)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "error");
            __builder.AddContent(2, Error.Message);
            __builder.CloseElement();
        }

        __builder.AddMarkupContent(3, "<style>\n.error {\n  text-align: center;\n  color: var(--color_error);\n}    \n</style>");
    }

    [Parameter] public ErrorDetails Error { get; set; }
}
