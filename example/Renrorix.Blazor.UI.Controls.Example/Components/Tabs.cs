/*
 * Holds a fixed tab list: Home at the root and Second.
 */
using Renrorix.Blazor.UI.Controls.Models;

namespace Renrorix.Blazor.UI.Controls.Example.Components;

public static class Tabs
{
    public static List<AppTabsItem> All { get; } = [new() { Title = "Home", Url = "/" }, new() { Title = "Second", Url = "/second" }];
}
