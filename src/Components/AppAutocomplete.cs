/*
 * Drives a search box with a drop-down of matches. AppSimpleInput reports each text change to
 * OnTextChanged, which asks Provider for matches and stores them in _items. When _items is
 * non-null, a list renders each item through ItemTemplate, or shows NoContentTemplate or a default
 * "No items" block when the list is empty. Clicking a row runs SelectItem. The captured
 * InputControl reference is shared by both handlers: one clears it, the other compares replies
 * against its current text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Renrorix.Blazor.UI.Controls.Components;

/// <summary>
/// Search receives the non-blank text typed so far. A null reply is stored like any other and hides
/// the list, the same as clearing the input.
/// </summary>
public interface IAutoCompleteSource<T>
{
    Task<List<T>> Search(string filter);
}

public class AppAutocomplete<TValue> : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "wrapper flex flex-align-center");
        __builder.AddAttribute(2, "b-k7kh1pumpj");
        __builder.OpenComponent<AppSimpleInput>(3);
        __builder.AddAttribute(4, "Placeholder", Placeholder);
        __builder.AddAttribute(5, "TextChanged", EventCallback.Factory.Create<string>(this, OnTextChanged));
        // InputControl is only assigned after the first render, so it is null until then, and
        // SelectItem checks for that.
        __builder.AddComponentReferenceCapture(6, value => InputControl = (AppSimpleInput)value);
        __builder.CloseComponent();

        // A null _items means no drop-down at all. An empty list still opens the drop-down so the
        // no-content message can show.
        if (_items != null)
        {
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "content scrollbar");
            __builder.AddAttribute(9, "b-k7kh1pumpj");

            if (_items.Count > 0)
            {
                foreach (var item in _items)
                {
                    __builder.OpenElement(10, "div");
                    __builder.AddAttribute(11, "class", "item");
                    // Each foreach iteration has its own item variable, so every row's lambda
                    // selects its own entry.
                    __builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectItem(item)));
                    __builder.AddAttribute(13, "b-k7kh1pumpj");
                    __builder.AddContent(14, ItemTemplate(item));
                    __builder.CloseElement();
                }
            }
            else if (NoContentTemplate != null)
            {
                __builder.AddContent(15, NoContentTemplate);
            }
            else
            {
                __builder.AddMarkupContent(16, "<div class=\"center-container b-text-primary\" style=\"height: 80px\" b-k7kh1pumpj>No items</div>");
            }

            __builder.CloseElement();
        }

        __builder.CloseElement();
    }

    [Parameter][EditorRequired]
    public required IAutoCompleteSource<TValue> Provider { get; set; }
    
    [Parameter][EditorRequired]
    public required RenderFragment<TValue> ItemTemplate { get; set; }
    
    [Parameter]
    public RenderFragment NoContentTemplate { get; set; }
    
    [Parameter]
    public string Placeholder { get; set; }
    
    [Parameter]
    public EventCallback<TValue> ValueSelected { get; set; }

    public AppSimpleInput InputControl { get; set; }

    /// <summary>
    /// Holds three states: null (list hidden), empty (shows the no-content view) and filled (shows
    /// rows).
    /// </summary>
    private List<TValue> _items { get; set; }
    
    /// <summary>
    /// Clearing the input text raises its TextChanged, which runs OnTextChanged with null and resets
    /// the list, before the parent hears of the selection.
    /// </summary>
    private async void SelectItem(TValue value)
    {
        if (InputControl != null)
        {
            InputControl.Text = null;
        }

        _items = null;
        
        await ValueSelected.InvokeAsync(value);
    }
    
    /// <summary>
    /// Each keystroke starts a search; replies are not ordered, so only a reply for the text that the
    /// input still holds is kept, and a slow earlier search can't overwrite the list of a later one.
    /// </summary>
    private async Task OnTextChanged(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            _items = null;
        }
        else
        {            
            var items = await Provider.Search(text);

            if (InputControl.Text == text)
            {
                _items = items;
            }
        }
    }
}
