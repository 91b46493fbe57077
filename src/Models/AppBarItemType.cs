/*
 * App bar item kinds; numbering starts at one, so an unset (zero) value matches no member.
 */
namespace Renrorix.Blazor.UI.Controls.Models;

public enum AppBarItemType
{
    Item = 1,
    Divider = 2,
    ItemBottom = 3
}
