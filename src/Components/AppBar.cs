/*
 * Renders one app bar three times: a mobile strip, a tablet strip and a desktop panel. Each lists
 * the enabled Items whose DeviceType includes that section's flag, and the overlay and the page
 * ChildContent follow them. OpenWideMenu shows the desktop panel as a modal with a header and
 * close button, and MinimalMenu adds a compact class to the tablet and desktop sections. Events
 * from the injected RenrorixUiEvents service flip both flags; they are subscribed in OnInitialized
 * and removed in Dispose. A resize clears whichever flag does not suit the new width.
 */
using Renrorix.Blazor.UI.Controls.Interfaces;
using Renrorix.Blazor.UI.Controls.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppBar : ComponentBase, IDisposable
{
    /// <summary>
    /// When true, the desktop panel gets the modal classes and a header with a close button. Only
    /// the main-menu event sets it. OnClose, the overlay, any internal desktop link click and any
    /// resize wider than 1300 clear it.
    /// </summary>
    public bool OpenWideMenu { get; set; }
    
    /// <summary>
    /// Toggled by the main-wide event and cleared by any resize to 1300 or narrower.
    /// </summary>
    public bool MinimalMenu { get; set; }

    [Inject]
    public required Services.RenrorixUiEvents RenrorixUiEvents { get; set; }

    #region Parameters
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    
    [Parameter]
    public RenderFragment? DesktopContent { get; set; }
    
    [Parameter]
    public string? SiteTitle { get; set; }
    
    [Parameter, EditorRequired]
    public List<AppBarItem> Items { get; set; } = null!;
    #endregion Parameters

    /// <summary>
    /// No StateHasChanged is needed here, because it runs through EventCallbacks whose receiver is
    /// this component, and ComponentBase re-renders after handling them.
    /// </summary>
    private void OnClose()
    {
        OpenWideMenu = false;
    }

    private async void OnMainMenu()
    {
        // The service's events may fire outside the renderer's context, so the flag change and
        // StateHasChanged go through InvokeAsync.
        await InvokeAsync(() =>
        {
            OpenWideMenu = !OpenWideMenu;
            StateHasChanged();
        });
    }

    private async void OnMainWide()
    {
        await InvokeAsync(() =>
        {
            MinimalMenu = !MinimalMenu;
            StateHasChanged();
        });
    }

    protected override void OnInitialized()
    {
        // These subscriptions are matched by the removals in Dispose; without those, the service
        // would keep calling into this component after it leaves the page.
        RenrorixUiEvents.OnMainMenu += OnMainMenu;
        RenrorixUiEvents.OnMainWide += OnMainWide;
        RenrorixUiEvents.OnResize += OnResize;
        
        base.OnInitialized();
    }

    private async void OnResize(int width, int height)
    {
        await InvokeAsync(() =>
        {
            // Example: width 1301 clears OpenWideMenu, and width 1300 clears MinimalMenu.
            // StateHasChanged runs only when a flag actually changes, so a stream of resize events
            // causes no extra renders.
            if (width > 1300)
            {
                if (OpenWideMenu)
                {
                    OpenWideMenu = false;
                    StateHasChanged();
                }
            }
            else
            {
                if (MinimalMenu)
                {
                    MinimalMenu = false;
                    StateHasChanged();
                }
            } 
        });
    }

    public void Dispose()
    {
        RenrorixUiEvents.OnMainMenu -= OnMainMenu;
        RenrorixUiEvents.OnMainWide -= OnMainWide;
        RenrorixUiEvents.OnResize -= OnResize;
    }

    /// <summary>
    /// Keeps enabled items whose DeviceType contains every bit of the given flag, per Enum.HasFlag.
    /// An item whose DeviceType combines the Mobile and Desktop bits appears in both of those
    /// sections. Order follows Items.
    /// </summary>
    private IEnumerable<AppBarItem> GetItems(DeviceType deviceType) =>
        Items.Where(e => e.DeviceType.HasFlag(deviceType) && e.IsEnable);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // RenderCompactSection uses sequence numbers 0 to 7 for both calls, so each call sits in
        // its own region. The diff then never matches mobile frames against tablet frames.
        builder.OpenRegion(0);
        // Only the mobile strip puts number badges on the right.
        RenderCompactSection(builder, "appbar_mobile", DeviceType.Mobile, true);
        builder.CloseRegion();

        builder.AddMarkupContent(1, "\n\n");

        builder.OpenRegion(2);
        RenderCompactSection(builder, "appbar_tablet scrollbar " + (MinimalMenu ? "appbar_minimal_menu" : ""), DeviceType.Tablet, false);
        builder.CloseRegion();

        builder.AddMarkupContent(3, "\n\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "appbar_desktop scrollbar "
                                         + (OpenWideMenu ? "b-dialog_show appbar_desktop_show_as_modal" : "")
                                         + " "
                                         + (MinimalMenu ? "appbar_minimal_menu" : ""));

        if (OpenWideMenu)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "header");
            builder.OpenComponent<AppIconButton>(8);
            builder.AddAttribute(9, "Icon", "menu");
            builder.AddAttribute(10, "CssClass", "mr-12");
            builder.AddAttribute(11, "Click", EventCallback.Factory.Create(this, OnClose));
            builder.CloseComponent();
            builder.AddMarkupContent(12, "\n");
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "title");
            builder.AddContent(15, SiteTitle);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "mb-12 mt-12");
        // Only Item and Divider entries render in this list, and ItemBottom entries go below the
        // spacer.
        foreach (var item in GetItems(DeviceType.Desktop))
        {
            if (item.Type == AppBarItemType.Item)
            {
                // An external link is a plain anchor that opens a new tab, so it has no
                // active-state matching and leaves the wide menu open.
                if (item.ExternalLink)
                {
                    builder.OpenElement(18, "a");
                    builder.AddAttribute(19, "href", item.Url);
                    builder.AddAttribute(20, "class", "b-link item b-hover_simple");
                    builder.AddAttribute(21, "rel", "nofollow");
                    builder.AddAttribute(22, "target", "_blank");
                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "icon-container");
                    builder.OpenElement(25, "span");
                    builder.AddAttribute(26, "class", "icon material-icons");
                    builder.AddAttribute(27, "translate", "no");
                    builder.AddContent(28, item.Icon);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(29, "\n");
                    builder.OpenElement(30, "span");
                    builder.AddAttribute(31, "class", "title");
                    builder.AddContent(32, item.Title);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenComponent<AppNavLink>(33);
                    builder.AddAttribute(34, "OnClick", EventCallback.Factory.Create(this, () => { OpenWideMenu = false; }));
                    builder.AddAttribute(35, "CssClass", "item b-hover_simple");
                    builder.AddAttribute(36, "ActiveClass", "item_active");
                    builder.AddAttribute(37, "Url", item.Url);
                    builder.AddAttribute(38, "MatchByPrefix", item.MatchByPrefix);
                    builder.AddAttribute(39, "ChildContent", ItemContent(item, "title", false));
                    builder.CloseComponent();
                }
            }

            if (item.Type == AppBarItemType.Divider)
            {
                builder.AddMarkupContent(40, "<div class=\"divider mb-12 mt-12\"></div>");
            }
        }
        builder.CloseElement();

        builder.AddMarkupContent(41, "<div class=\"flex-grow\"></div>");

        builder.OpenElement(42, "div");
        // Bottom items come from the same enabled desktop set, filtered to ItemBottom, and show no
        // badge.
        foreach (var item in GetItems(DeviceType.Desktop).Where(e => e.Type == AppBarItemType.ItemBottom))
        {
            builder.OpenComponent<AppNavLink>(43);
            builder.AddAttribute(44, "OnClick", EventCallback.Factory.Create(this, () => { OpenWideMenu = false; }));
            builder.AddAttribute(45, "CssClass", "item b-hover_simple");
            builder.AddAttribute(46, "ActiveClass", "item_active");
            builder.AddAttribute(47, "Url", item.Url);
            builder.AddAttribute(48, "MatchByPrefix", item.MatchByPrefix);
            builder.AddAttribute(49, "ChildContent", BottomItemContent(item));
            builder.CloseComponent();
        }
        builder.CloseElement();

        if (DesktopContent != null)
        {
            builder.AddContent(50, DesktopContent);
        }
        builder.CloseElement();

        builder.AddMarkupContent(51, "\n\n");

        // The overlay is rendered whatever OpenWideMenu holds, and a click on it runs OnClose.
        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "b-dialog-overlay");
        builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClose));
        builder.CloseElement();

        builder.AddMarkupContent(55, "\n\n");

        builder.OpenElement(56, "div");
        builder.AddAttribute(57, "class", "appbar-content");
        builder.AddContent(58, ChildContent);
        builder.CloseElement();
    }

    /// <summary>
    /// Builds one compact strip from enabled Item entries only, so dividers and bottom items are
    /// left out, and its links set no OnClick.
    /// </summary>
    private void RenderCompactSection(RenderTreeBuilder builder, string cssClass, DeviceType deviceType, bool badgeOnRight)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", cssClass);
        foreach (var item in GetItems(deviceType).Where(e => e.Type == AppBarItemType.Item))
        {
            builder.OpenComponent<AppNavLink>(2);
            builder.AddAttribute(3, "CssClass", "item b-hover_simple");
            builder.AddAttribute(4, "ActiveClass", "item-active");
            builder.AddAttribute(5, "Url", item.Url);
            builder.AddAttribute(6, "MatchByPrefix", item.MatchByPrefix);
            builder.AddAttribute(7, "ChildContent", ItemContent(item, "title b-text-primary", badgeOnRight));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// A badge appears only when NumberBadge is above zero: 3 shows "3", while 0 shows nothing.
    /// Without badgeOnRight, the AppBadge default position applies.
    /// </summary>
    private static RenderFragment ItemContent(AppBarItem item, string titleClass, bool badgeOnRight) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "icon-container");
        if (item.NumberBadge > 0)
        {
            builder.OpenComponent<AppBadge>(2);
            builder.AddAttribute(3, "Text", item.NumberBadge.ToString());
            if (badgeOnRight)
            {
                builder.AddAttribute(4, "Position", AppBadgePosition.Right);
            }
            builder.CloseComponent();
        }
        builder.OpenElement(5, "span");
        builder.AddAttribute(6, "class", "icon material-icons");
        builder.AddAttribute(7, "translate", "no");
        builder.AddContent(8, item.Icon);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(9, "\n");
        builder.OpenElement(10, "span");
        builder.AddAttribute(11, "class", titleClass);
        builder.AddContent(12, item.Title);
        builder.CloseElement();
    };

    /// <summary>
    /// Unlike ItemContent, this renders the icon span directly, with no icon-container wrapper and
    /// no badge.
    /// </summary>
    private static RenderFragment BottomItemContent(AppBarItem item) => builder =>
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "icon material-icons");
        builder.AddAttribute(2, "translate", "no");
        builder.AddContent(3, item.Icon);
        builder.CloseElement();
        builder.AddMarkupContent(4, "\n");
        builder.OpenElement(5, "span");
        builder.AddAttribute(6, "class", "title");
        builder.AddContent(7, item.Title);
        builder.CloseElement();
    };
}
