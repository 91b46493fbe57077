/*
 * One radio group option: a shown title and the value it selects.
 */
namespace Renrorix.Blazor.UI.Controls.Models;

public class AppRadioGroupItem<TValue>
{
    public string? Title { get; set; }
    public TValue? Value { get; set; }
}
