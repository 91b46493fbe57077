/*
 * Renders a chip-shaped button with an optional icon and title. OnClick uses the same pattern as
 * AppButton: it sets IsLoading, awaits Click, and in a finally block clears the flag and
 * re-renders. Unlike AppButton, the spinner is drawn alongside the icon and title and the button
 * is not disabled, so only the IsLoading check drops repeat clicks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppChipButton : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "button");
        // Inversed adds the "inversed" class, and CssClass from the parent is appended last.
        __builder.AddAttribute(1, "class", "con b-hover-chip-button " + (Inversed ? "inversed" : "") + " " + CssClass);
        __builder.AddAttribute(2, "onclick", new Func<Task>(OnClick));
        __builder.AddAttribute(3, "b-kc3q20gj1h");

        if (IsLoading)
        {
            __builder.AddMarkupContent(4, "<div class=\"loading center-container\" b-kc3q20gj1h><span class=\"loader\" b-kc3q20gj1h></span></div>");
        }

        if (Icon != null)
        {
            __builder.OpenElement(5, "span");
            __builder.AddAttribute(6, "class", "material-icons icon");
            __builder.AddAttribute(7, "translate", "no");
            __builder.AddAttribute(8, "b-kc3q20gj1h");
            __builder.AddContent(9, Icon);
            __builder.CloseElement();
        }

        if (Title != null)
        {
            __builder.OpenElement(10, "span");
            __builder.AddAttribute(11, "class", "title");
            __builder.AddAttribute(12, "b-kc3q20gj1h");
            __builder.AddContent(13, Title);
            __builder.CloseElement();
        }

        __builder.CloseElement();
    }

    [Parameter] public string Title { get; set; }
    [Parameter] public string Icon { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public bool Inversed { get; set; }
    [Parameter] public EventCallback Click { get; set; }
    
    /// <summary>
    /// This is component state, not a parameter, so only OnClick changes it.
    /// </summary>
    public bool IsLoading { get; set; }

    private async Task OnClick()
    {
        // Returning here means a second click during a running Click does not start the handler
        // again.
        if (IsLoading) { return; }

        IsLoading = true;
        
        try
        {
            await Click.InvokeAsync();
        }
        finally
        {
            IsLoading = false;
            StateHasChanged();
        }
    }
}
