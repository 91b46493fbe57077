/*
 * One app bar entry: title, icon, link, kind, device, enabled flag, link options and badge count.
 */
namespace Renrorix.Blazor.UI.Controls.Models;

public class AppBarItem
{
    public string? Title { get; set; }
    public string? Icon { get; set; }
    public string? Url { get; set; }
    public AppBarItemType Type { get; set; }
    public DeviceType DeviceType { get; set; }
    public bool IsEnable { get; set; }
    public bool ExternalLink { get; set; }
    public bool MatchByPrefix { get; set; }
    public int NumberBadge { get; set; }
}
