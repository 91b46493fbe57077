using Renrorix.Blazor.UI.Controls.Interfaces;

namespace Renrorix.Blazor.UI.Controls.Modals;

/// <summary>
/// A struct, so that default means Default background, Center position and Default size.
/// </summary>
public struct ModalContainerOptions
{
    public DialogBackground Background { get; set; }
    public DialogPosition Position { get; set; }
    public ModalContainerOptionsSize Size { get; set; }
}
