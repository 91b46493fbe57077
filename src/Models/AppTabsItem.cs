/*
 * One tab: its shown title and the URL its link opens.
 */
namespace Renrorix.Blazor.UI.Controls.Models;

public class AppTabsItem
{
    public string? Title { get; set; }
    public string? Url { get; set; }
}
