using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components;

/// <summary>
/// Placement choices for AppBadge. TopRight is the default value.
/// </summary>
public enum AppBadgePosition
{
    TopRight,
    Right
}

/// <summary>
/// Shows Text in a small container whose CSS class comes from Position through GetPositionClass.
/// </summary>
public class AppBadge : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "con " + GetPositionClass());
        __builder.AddAttribute(2, "b-k2ak3tgkyq");
        __builder.OpenElement(3, "span");
        __builder.AddAttribute(4, "class", "b-text-shrink text");
        __builder.AddAttribute(5, "b-k2ak3tgkyq");
        __builder.AddContent(6, Text);
        __builder.CloseElement();
        __builder.CloseElement();
    }

    [Parameter][EditorRequired] public string Text { get; set; }
    [Parameter] public AppBadgePosition Position { get; set; }

    /// <summary>
    /// Only Right maps to "pos_right". TopRight and any other value fall back to "pos_top-right".
    /// </summary>
    private string GetPositionClass()
    {
        if (Position == AppBadgePosition.Right)
        {
            return "pos_right";
        }

        return "pos_top-right";
    }
}
