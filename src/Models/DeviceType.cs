/*
 * Device kinds as single-bit flags that can be combined; All sets all three bits, None sets none.
 */
using System;

namespace Renrorix.Blazor.UI.Controls.Models;

[Flags]
public enum DeviceType
{
    None = 0,
    Desktop = 0b0000_0001,

    Tablet = 0b0000_0010,
    Mobile = 0b0000_0100,

    All = Desktop | Tablet | Mobile
}
