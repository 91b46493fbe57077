/*
 * Renders a checkbox with a text label, plus a "done" icon label that is drawn only while Value is
 * true. Both labels point at Id, so clicking either one toggles the hidden input and runs OnClick.
 * OnClick flips Value and raises ValueChanged, which supports two-way binding through Value and
 * ValueChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppCheckbox : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "container " + CssClass);
        __builder.AddAttribute(2, "b-d5kfjqn074");
        __builder.OpenElement(3, "input");
        __builder.AddAttribute(4, "type", "checkbox");
        __builder.AddAttribute(5, "disabled", Disabled);
        __builder.AddAttribute(6, "class", "custom-checkbox");
        __builder.AddAttribute(7, "id", Id);
        __builder.AddAttribute(8, "checked", Value);
        __builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        __builder.AddAttribute(10, "b-d5kfjqn074");
        __builder.CloseElement();
        __builder.AddMarkupContent(11, "\n\n    ");
        __builder.OpenElement(12, "label");
        __builder.AddAttribute(13, "for", Id);
        __builder.AddAttribute(14, "b-d5kfjqn074");
        __builder.AddContent(15, Title);
        __builder.CloseElement();

        // The check icon is itself a label for the input, so clicking the icon also toggles the
        // box.
        if (Value)
        {
            __builder.OpenElement(16, "label");
            __builder.AddAttribute(17, "for", Id);
            __builder.AddAttribute(18, "class", "material-icons icon");
            __builder.AddAttribute(19, "translate", "no");
            __builder.AddAttribute(20, "b-d5kfjqn074");
            __builder.AddContent(21, "done");
            __builder.CloseElement();
        }

        __builder.CloseElement();
    }

    [Parameter] public string Title { get; set; }
    [Parameter] public bool Value { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public EventCallback<bool> ValueChanged { get; set; }
    [Parameter] public string CssClass { get; set; }

    /// <summary>
    /// Built from Title with spaces replaced: "Remember me" gives "cb_Remember_me", and a null
    /// Title gives "cb_". Two boxes with the same Title share the same id.
    /// </summary>
    public string Id => $"cb_{Title}".Replace(" ", "_");

    private async Task OnClick()
    {
        // The value flips locally first, so the box updates even without a two-way binding; the
        // change task is awaited, so the renderer handles its fault.
        Value = !Value;
        await ValueChanged.InvokeAsync(Value);
    }
}
