/*
 * Renders an anchor to Url and adds ActiveClass when the current location matches it. IsActive is
 * re-checked against NavigationManager.Uri on every render. The component does not subscribe to
 * location changes, so the class updates only when something re-renders it. The click raises
 * OnClick, and the href still navigates as usual.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components
{
    public class AppNavLink : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "a");
            __builder.AddAttribute(1, "href", Url);
            __builder.AddAttribute(2, "class", CssClass + " " + (IsActive() ? ActiveClass : "") + " b-link");
            __builder.AddAttribute(3, "onclick", new Func<Task>(() => OnClick.InvokeAsync()));
            __builder.AddContent(4, ChildContent);
            __builder.CloseElement();
        }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Parameter][EditorRequired] public string Url { get; set; }
        [Parameter] public EventCallback OnClick{ get; set; }
        [Parameter] public string CssClass{ get; set; }
        [Parameter] public string ActiveClass{ get; set; }
        
        
        [Parameter] public RenderFragment ChildContent { get; set; }

        [Parameter] public bool MatchByPrefix { get; set; }

        public bool IsActive()
        {
            // The path is taken relative to the base URI, lowercased, stripped of its query and
            // given a leading slash. For example, "Orders/15?x=1" becomes "/orders/15".
            var relativePath = "/" + NavigationManager.ToBaseRelativePath(NavigationManager.Uri).ToLower().Split("?")[0];
            // Lowercasing both sides makes the match case-insensitive. Because relativePath always
            // starts with "/", Url must start with "/" as well to match.
            var url = Url.ToLower();
            
            // With prefix matching, Url "/orders" also marks "/orders/15" active, but not "/ordersx":
            // the match ends at a segment boundary. Url "/" matches every path.
            if (MatchByPrefix)
            {
                return relativePath == url || relativePath.StartsWith(url.TrimEnd('/') + "/");
            }
            
            // An exact match is required, so "/orders/" does not match "/orders".
            return url == relativePath;
        }
    }
}
