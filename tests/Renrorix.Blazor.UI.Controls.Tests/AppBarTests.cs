/*
 * Renders AppBar with a fixed item set and drives it through a shared RenrorixUiEvents instance.
 * The item set covers each device form, a disabled item, a zero badge, a divider, an external link
 * and a bottom item, so one render checks the filtering rules. Events are raised through
 * InvokeAsync, so the handlers and the renders they cause run on the renderer's dispatcher.
 */
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Renrorix.Blazor.UI.Controls.Components;
using Renrorix.Blazor.UI.Controls.Models;
using Renrorix.Blazor.UI.Controls.Services;

namespace Renrorix.Blazor.UI.Controls.Tests;

public class AppBarTests : BunitContext
{
    private readonly RenrorixUiEvents _events = new();

    private IRenderedComponent<AppBar> RenderBar()
    {
        // The test's own instance is registered so that the events it raises reach the instance
        // AppBar injects.
        Services.AddSingleton(_events);
        return Render<AppBar>(p => p.Add(b => b.SiteTitle, "Site").Add(b => b.Items, new List<AppBarItem>
        {
            new() { Title = "Home", Url = "/", Type = AppBarItemType.Item, DeviceType = DeviceType.All, IsEnable = true, NumberBadge = 3 },
            new() { Title = "Phone", Url = "/phone", Type = AppBarItemType.Item, DeviceType = DeviceType.Mobile, IsEnable = true },
            new() { Title = "Off", Url = "/off", Type = AppBarItemType.Item, DeviceType = DeviceType.All },
            new() { Title = "Zero", Url = "/zero", Type = AppBarItemType.Item, DeviceType = DeviceType.Tablet, IsEnable = true, NumberBadge = 0 },
            new() { Type = AppBarItemType.Divider, DeviceType = DeviceType.All, IsEnable = true },
            new() { Title = "Docs", Url = "https://example.org/", Type = AppBarItemType.Item, DeviceType = DeviceType.Desktop, IsEnable = true, ExternalLink = true },
            new() { Title = "Settings", Url = "/settings", Type = AppBarItemType.ItemBottom, DeviceType = DeviceType.All, IsEnable = true },
        }));
    }

    private static string[] Titles(IRenderedComponent<AppBar> cut, string section) =>
        cut.FindAll($".{section} .title").Select(e => e.TextContent).ToArray();

    [Fact]
    public void Each_form_shows_the_enabled_items_of_its_device()
    {
        var cut = RenderBar();

        // Off is left out everywhere because it is disabled, and device-specific items appear only
        // in their own form; Settings, a bottom item, is expected only in the desktop form.
        Assert.Equal(["Home", "Phone"], Titles(cut, "appbar_mobile"));
        Assert.Equal(["Home", "Zero"], Titles(cut, "appbar_tablet"));
        Assert.Equal(["Home", "Docs", "Settings"], Titles(cut, "appbar_desktop"));
        Assert.Single(cut.FindAll(".divider"));
        Assert.Equal("_blank", cut.Find("a[href='https://example.org/']").GetAttribute("target"));
        // Home's badge of 3 shows once in each of the three forms, while Zero's badge of 0 shows
        // none, hence three badges.
        Assert.Equal(3, cut.FindAll(".con").Count);
        Assert.Contains("pos_right", cut.Find(".appbar_mobile .con").ClassList);
        Assert.Contains("pos_top-right", cut.Find(".appbar_tablet .con").ClassList);
    }

    [Fact]
    public void Modal_menu_opens_on_MainMenu_and_closes_by_overlay_close_button_and_internal_link()
    {
        var cut = RenderBar();
        bool IsModal() => cut.Find(".appbar_desktop").ClassList.Contains("appbar_desktop_show_as_modal");

        // MainMenu is expected to open the desktop form as a modal; the following steps close it
        // in each of three ways.
        cut.InvokeAsync(_events.MainMenu);
        Assert.True(IsModal());
        cut.Find(".b-dialog-overlay").Click();
        Assert.False(IsModal());

        cut.InvokeAsync(_events.MainMenu);
        Assert.Equal("Site", cut.Find(".header .title").TextContent);
        cut.Find(".header button").Click();
        Assert.False(IsModal());

        cut.InvokeAsync(_events.MainMenu);
        cut.Find(".appbar_desktop a[href='/settings']").Click();
        Assert.False(IsModal());
    }

    [Fact]
    public void MainWide_toggles_the_minimal_menu_and_resize_resets_the_flags_by_width()
    {
        var cut = RenderBar();
        bool Has(string section, string cssClass) => cut.Find("." + section).ClassList.Contains(cssClass);

        cut.InvokeAsync(_events.MainWide);
        cut.InvokeAsync(_events.MainMenu);
        Assert.True(Has("appbar_tablet", "appbar_minimal_menu"));
        Assert.True(Has("appbar_desktop", "appbar_minimal_menu"));

        // A width of 1301 is expected to clear the modal flag while the desktop minimal flag
        // stays; with 1300 the modal stays open and the tablet minimal flag is cleared.
        cut.InvokeAsync(() => _events.Resize(1301, 800));
        Assert.False(Has("appbar_desktop", "appbar_desktop_show_as_modal"));
        Assert.True(Has("appbar_desktop", "appbar_minimal_menu"));

        cut.InvokeAsync(_events.MainMenu);
        cut.InvokeAsync(() => _events.Resize(1300, 800));
        Assert.True(Has("appbar_desktop", "appbar_desktop_show_as_modal"));
        Assert.False(Has("appbar_tablet", "appbar_minimal_menu"));
    }

    [Fact]
    public async Task Dispose_detaches_every_event()
    {
        RenderBar();

        await DisposeComponentsAsync();

        foreach (var name in new[] { "OnMainMenu", "OnMainWide", "OnResize" })
        {
            // Each event is read through its private backing field of the same name; null there
            // means AppBar removed every handler it added.
            Assert.Null(typeof(RenrorixUiEvents).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(_events));
        }
    }
}
