/*
 * Renders a loading indicator as a span inside a centered container div, marking the container
 * rounded and the span inversed when the matching flags are set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppControlLoader : ComponentBase
{
    [Parameter]
    public bool Rounded { get; set; }

    [Parameter]
    public bool Inversed { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "b-loader_container " + (Rounded ? "rounded" : "") + " center-container");
        builder.OpenElement(2, "span");
        builder.AddAttribute(3, "class", "b-loader " + (Inversed ? "inversed" : ""));
        builder.CloseElement();
        builder.CloseElement();
    }
}
