/*
 * Renders a text input with a clear button that is shown while the text is non-empty. Typing, the
 * clear button and a parent that assigns Text all go through the Text setter. The setter stores
 * the value, raises TextChanged and re-renders, so these three sources behave the same way.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppSimpleInput : ComponentBase
{
    private string _text;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "flex flex-align-center");
        __builder.AddAttribute(2, "b-5vfrgpsbaq");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "flex full-width");
        __builder.AddAttribute(5, "b-5vfrgpsbaq");
        __builder.OpenElement(6, "input");
        __builder.AddAttribute(7, "class", "input flex-grow");
        __builder.AddAttribute(8, "placeholder", Placeholder);
        __builder.AddAttribute(9, "id", Id);
        __builder.AddAttribute(10, "autocomplete", "off");
        __builder.AddAttribute(11, "spellcheck", "false");
        __builder.AddAttribute(12, "autocorrect", "false");
        __builder.AddAttribute(13, "autofocus", AutoFocus);
        __builder.AddAttribute(14, "value", Text);
        // oninput fires on every keystroke. A null event value becomes a null Text.
        __builder.AddAttribute(15, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => { Text = e.Value?.ToString(); }));
        __builder.AddAttribute(16, "b-5vfrgpsbaq");
        __builder.CloseElement();

        if (!string.IsNullOrEmpty(Text))
        {
            __builder.OpenComponent<AppIconButton>(17);
            __builder.AddAttribute(18, "Icon", "cancel");
            // Clearing sets an empty string, not null. AppAutocomplete treats both as blank.
            __builder.AddAttribute(19, "Click", EventCallback.Factory.Create(this, () => { Text = string.Empty; }));
            __builder.CloseComponent();
        }

        __builder.CloseElement();

        if (ChildContent != null)
        {
            __builder.AddContent(20, ChildContent);
        }

        __builder.CloseElement();
    }
    
    [Parameter]
    public string Text
    {
        get { return _text; }
        set
        {
            // This check means a parent passing back the same value on a re-render raises no
            // TextChanged, so a two-way binding does not echo back and forth.
            if (_text == value)
            {
                return;
            }

            _text = value;
            // The task is not awaited. The setter goes on as soon as the handler reaches its first
            // pending await.
            TextChanged.InvokeAsync(value);
            // A parent that sets Text on this instance, as AppAutocomplete does on a choice, renders
            // only itself, so the input redraws here.
            StateHasChanged();
        }
    }
        
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public bool AutoFocus { get; set; }
    [Parameter] public string Id { get; set; }
    [Parameter] public EventCallback<string> TextChanged { get; set; }
    [Parameter] public string Placeholder { get; set; }
}
