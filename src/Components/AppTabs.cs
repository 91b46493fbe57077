/*
 * Renders a row of AppNavLink tabs, one for each entry in Tabs. Each tab takes its Url and Title
 * from the entry and uses exact matching, because MatchByPrefix is left false. Tabs is iterated
 * without a null check.
 */
using Renrorix.Blazor.UI.Controls.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppTabs : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "b-tabs");

        foreach (var tab in Tabs)
        {
            __builder.OpenComponent<AppNavLink>(2);
            __builder.AddAttribute(3, "CssClass", "b-tabs-item");
            __builder.AddAttribute(4, "ActiveClass", "b-tabs-item_active");
            __builder.AddAttribute(5, "Url", tab.Url);
            // The fragment closes over this iteration's tab and wraps its Title in a span.
            __builder.AddAttribute(6, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenElement(7, "span");
                childBuilder.AddContent(8, tab.Title);
                childBuilder.CloseElement();
            }));
            __builder.CloseComponent();
        }

        __builder.CloseElement();
    }

    [Parameter][EditorRequired]
    public List<AppTabsItem> Tabs { get; set; }
}
