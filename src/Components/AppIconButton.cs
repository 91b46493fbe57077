/*
 * Renders a button that holds a single Material Icons glyph named by Icon. translate="no" keeps
 * browser translation from rewriting that name. Click is forwarded from the button, Selected adds
 * the "selected" class, and IsSubmit makes it a submit button.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppIconButton : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "button");
        __builder.AddAttribute(1, "type", IsSubmit ? "submit" : "button");
        __builder.AddAttribute(2, "class", "b-hover btn center-container " + CssClass + " " + (Selected ? "selected" : ""));
        __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
        __builder.AddAttribute(4, "b-m1nwrrhtxu");
        __builder.OpenElement(5, "span");
        __builder.AddAttribute(6, "class", "material-icons");
        __builder.AddAttribute(7, "translate", "no");
        __builder.AddAttribute(8, "b-m1nwrrhtxu");
        __builder.AddContent(9, Icon);
        __builder.CloseElement();
        __builder.CloseElement();
    }

    [Parameter] public EventCallback Click { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter][EditorRequired] public string Icon { get; set; }
    [Parameter] public bool Selected { get; set; }
    [Parameter] public bool IsSubmit { get; set; }
}
