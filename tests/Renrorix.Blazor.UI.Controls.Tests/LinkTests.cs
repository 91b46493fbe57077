/*
 * Checks AppNavLink matching and click handling, AppTabs and AppBadge. Tests move the fake
 * NavigationManager that bUnit registers before they render, so each link sees the current
 * location.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Renrorix.Blazor.UI.Controls.Components;
using Renrorix.Blazor.UI.Controls.Models;

namespace Renrorix.Blazor.UI.Controls.Tests;

public class LinkTests : BunitContext
{
    /// <summary>
    /// Uses the NavigationManager from the test services, which the rendered links also read.
    /// </summary>
    private void NavigateTo(string uri) => Services.GetRequiredService<NavigationManager>().NavigateTo(uri);

    /// <summary>
    /// The rows trace the matching rules: query and case are ignored, and an exact match needs the
    /// same path. A prefix match needs a full segment, so /ordersx is not under /orders, and the
    /// root prefix matches every path.
    /// </summary>
    [Theory]
    [InlineData("/Orders?page=2", "/orders", false, true)]
    [InlineData("/orders/15", "/orders", false, false)]
    [InlineData("/orders/15", "/Orders", true, true)]
    [InlineData("/users", "/orders", true, false)]
    [InlineData("/ordersx", "/orders", true, false)]
    [InlineData("/users", "/", true, true)]
    public void Link_is_active_by_exact_or_prefix_match_ignoring_case_and_query(string at, string url, bool prefix, bool active)
    {
        NavigateTo(at);

        var cut = Render<AppNavLink>(p => p.Add(l => l.Url, url).Add(l => l.MatchByPrefix, prefix).Add(l => l.ActiveClass, "on"));

        Assert.Equal(active, cut.Find("a").ClassList.Contains("on"));
    }

    [Fact]
    public void Link_click_raises_OnClick()
    {
        var clicked = false;
        var cut = Render<AppNavLink>(p => p.Add(l => l.Url, "/a").Add(l => l.OnClick, () => clicked = true));

        cut.Find("a").Click();

        Assert.True(clicked);
    }

    [Fact]
    public void Tabs_render_one_link_per_tab_and_mark_the_current_one()
    {
        NavigateTo("/b");

        var cut = Render<AppTabs>(p => p.Add(t => t.Tabs, [new() { Title = "A", Url = "/a" }, new() { Title = "B", Url = "/b" }]));

        Assert.Equal(["A", "B"], cut.FindAll("a").Select(a => a.TextContent));
        // The current tab is found by its active class, and its link must point at /b.
        Assert.Equal("/b", cut.Find(".b-tabs-item_active").GetAttribute("href"));
    }

    [Fact]
    public void Badge_is_top_right_by_default_and_right_when_asked()
    {
        var cut = Render<AppBadge>(p => p.Add(b => b.Text, "5"));
        Assert.Equal("5", cut.Find(".pos_top-right").TextContent);

        cut.Render(p => p.Add(b => b.Position, AppBadgePosition.Right));
        Assert.NotNull(cut.Find(".pos_right"));
    }
}
