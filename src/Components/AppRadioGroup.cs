/*
 * Renders a row of buttons, one for each entry in Items, and highlights the entry whose Value
 * matches Selected. A click runs Select, which stores the new value and raises SelectedChanged so
 * a bound parent can follow. Nothing is rendered while Items is null.
 */
using Renrorix.Blazor.UI.Controls.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppRadioGroup<TValue> : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (Items != null)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "b-radio-group");

            foreach (var item in Items)
            {
                __builder.OpenElement(2, "button");
                // ItemsFreeForm lets each button size to its title. Otherwise every button uses
                // the fixed-width class.
                __builder.AddAttribute(3, "class", "b-radio-item b-hover " + (IsSelected(item) ? "selected" : "") + " " + (ItemsFreeForm ? "width-free" : "width-fixed"));
                __builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Select(item)));
                __builder.OpenElement(5, "span");
                __builder.AddContent(6, item.Title);
                __builder.CloseElement();
                __builder.CloseElement();
            }

            __builder.CloseElement();
        }
    }

    [Parameter, EditorRequired] public List<AppRadioGroupItem<TValue>> Items { get; set; }
    [Parameter] public TValue Selected { get; set; }
    [Parameter] public bool ItemsFreeForm { get; set; }
    [Parameter] public EventCallback<TValue> SelectedChanged { get; set; }

    public async Task Select(AppRadioGroupItem<TValue> item)
    {
        // Clicking the entry that is already selected changes nothing and raises no event.
        if (IsSelected(item))
        {
            return;
        }

        Selected = item.Value;
        await SelectedChanged.InvokeAsync(Selected);
    }
    
    /// <summary>
    /// A null Selected matches only an entry whose Value is null. Otherwise TValue's Equals
    /// decides, so a boxed 3 matches an entry with value 3.
    /// </summary>
    public bool IsSelected(AppRadioGroupItem<TValue> item)
    {
        if (Selected == null)
        {
            return item.Value == null;
        }
        
        return Selected.Equals(item.Value);
    }
}
