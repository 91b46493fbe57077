/*
 * Renders a chip button with an optional leading icon, loader, custom template, title and trailing
 * icon. A click goes to OnClick, which ignores it when Disabled or already loading. Otherwise it
 * sets IsLoading while the Click callback runs and clears it afterwards. The loader and the
 * loading class appear only if ShowIsLoadingState is also set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppChip : ComponentBase
{
    #region Parameters
    [Parameter]
    public string? Title { get; set; }
    
    [Parameter]
    public bool Selected { get; set; }
    
    [Parameter]
    public string? Icon { get; set; }
    
    [Parameter]
    public bool CanClose { get; set; }
    
    [Parameter]
    public string? IconEnd { get; set; }
    
    [Parameter]
    public string? InnerClass { get; set; }
    
    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public EventCallback Click { get; set; }

    [Parameter]
    public bool ShowIsLoadingState { get; set; }
    
    [Parameter]
    public RenderFragment? PreTextTemplate { get; set; }
    #endregion Parameters

    public bool IsLoading { get; set; }

    /// <summary>
    /// Returns its task to the renderer, which handles a fault of Click. StateHasChanged runs in
    /// finally, so the chip leaves the loading state even when Click throws.
    /// </summary>
    private async Task OnClick()
    {
        // A second click while Click is still running is dropped, so Click never runs twice at
        // once for this chip.
        if (Disabled || IsLoading)
        {
            return;
        }

        // Set before the await: ComponentBase re-renders as soon as the handler returns an
        // unfinished task, so the loader shows while Click runs.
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

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var showLoader = IsLoading && ShowIsLoadingState;

        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        // Unset flags leave empty slots: with only Selected set, the class is "b-chip selected   "
        // followed by InnerClass.
        builder.AddAttribute(2, "class", "b-chip "
                                         + (Selected ? "selected" : "") + " "
                                         + (Disabled ? "disabled" : "") + " "
                                         + (showLoader ? "loading" : "") + " "
                                         + InnerClass);
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));

        if (Icon != null)
        {
            builder.OpenElement(4, "span");
            // The mr-4 margin separates the icon from a title and is dropped when Title is null.
            builder.AddAttribute(5, "class", "icon " + (Title != null ? "mr-4" : "") + " material-icons");
            builder.AddAttribute(6, "translate", "no");
            builder.AddContent(7, Icon);
            builder.CloseElement();
        }

        if (showLoader)
        {
            builder.OpenComponent<AppControlLoader>(8);
            builder.AddAttribute(9, "Rounded", true);
            // The spinner takes the inversed style when the chip is selected.
            builder.AddAttribute(10, "Inversed", Selected);
            builder.CloseComponent();
        }

        if (PreTextTemplate != null)
        {
            builder.AddContent(11, PreTextTemplate);
        }

        if (Title != null)
        {
            builder.OpenElement(12, "h4");
            builder.AddAttribute(13, "class", "text");
            builder.AddContent(14, Title);
            builder.CloseElement();
        }

        // CanClose takes precedence over IconEnd. The close glyph has no handler of its own, so
        // clicking it runs OnClick like the rest of the button.
        if (CanClose)
        {
            builder.AddMarkupContent(15, "<span class=\"close material-icons\" translate=\"no\">cancel</span>");
        }
        else if (IconEnd != null)
        {
            builder.OpenElement(16, "span");
            builder.AddAttribute(17, "class", "close material-icons");
            builder.AddAttribute(18, "translate", "no");
            builder.AddContent(19, IconEnd);
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
