/*
 * Renders a styled button that shows a spinner in place of its icon and text while IsLoading is
 * set. OnClick sets IsLoading before awaiting Click and clears it afterwards, so the button is
 * disabled and ignores clicks while the handler runs. Style selects the size and hover classes
 * through GetButtonClass. IsSubmit switches the button type to submit.
 */
using Renrorix.Blazor.UI.Controls.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppButton : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "button");
        __builder.AddAttribute(1, "class", "b-button " + InnerClass + " center-container " + GetButtonClass());
        __builder.AddAttribute(2, "type", IsSubmit ? "submit" : "button");
        __builder.AddAttribute(3, "disabled", IsLoading);
        // The renderer awaits this Func<Task> and re-renders the component when the returned task
        // is still pending. That is how the spinner appears while Click is still running.
        __builder.AddAttribute(4, "onclick", new Func<Task>(OnClick));
        __builder.AddAttribute(5, "b-9dxnk7h4mh");

        if (IsLoading)
        {
            __builder.AddMarkupContent(6, "<div class=\"loading center-container\" b-9dxnk7h4mh><span class=\"loader\" b-9dxnk7h4mh></span></div>");
        }
        else
        {
            if (Icon != null)
            {
                __builder.OpenElement(7, "span");
                __builder.AddAttribute(8, "class", "material-icons b-button_icon");
                __builder.AddAttribute(9, "translate", "no");
                __builder.AddAttribute(10, "b-9dxnk7h4mh");
                __builder.AddContent(11, Icon);
                __builder.CloseElement();
            }

            __builder.OpenElement(12, "span");
            __builder.AddAttribute(13, "class", "title");
            __builder.AddAttribute(14, "b-9dxnk7h4mh");
            __builder.AddContent(15, Text);
            __builder.CloseElement();
        }

        __builder.CloseElement();
    }

    /// <summary>
    /// Both the parent and OnClick write this value. The next parameter set from the parent
    /// replaces whatever OnClick stored.
    /// </summary>
    [Parameter] public bool IsLoading { get; set; }
    [Parameter] public string Icon { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public string InnerClass { get; set; }
    [Parameter] public AppButtonStyle Style { get; set; }
    [Parameter] public EventCallback Click { get; set; }
    [Parameter] public bool IsSubmit { get; set; }

    private async Task OnClick()
    {
        // A click that arrives while an earlier Click is still running is dropped.
        if (IsLoading) { return; }

        // This is set before the await, so the render that happens at the first pending await
        // already shows the spinner and the disabled state.
        IsLoading = true;
        
        try
        {
            await Click.InvokeAsync();
        }
        finally
        {
            // Reset in finally so the button re-enables even when Click throws; the renderer then
            // handles the exception.
            IsLoading = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Each small style has its own classes. For example, SmallInverted gives
    /// "b-button_small_inversed" with no hover class. Normal and any unlisted value get
    /// "b-button_normal b-hover".
    /// </summary>
    private string GetButtonClass()
    {
        switch (Style)
        {
            case AppButtonStyle.Small:
                return "b-button_small b-hover";
            case AppButtonStyle.SmallInverted:
                return "b-button_small_inversed";
            case AppButtonStyle.SmallChip:
                return "b-button_small_chip b-hover-chip-button";
        }
        
        return "b-button_normal b-hover";
    }
}
