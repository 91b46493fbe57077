/*
 * Checks the autocomplete, checkbox, radio group and simple input controls. Raised values are
 * gathered in _changes, as text for the checkbox. FruitSource answers at once from a fixed list.
 * SlowSource keeps each reply pending, so a test can complete replies out of order.
 */
using Microsoft.AspNetCore.Components;
using Renrorix.Blazor.UI.Controls.Components;
using Renrorix.Blazor.UI.Controls.Models;

namespace Renrorix.Blazor.UI.Controls.Tests;

public class InputTests : BunitContext
{
    private readonly List<string?> _changes = [];

    private class FruitSource : IAutoCompleteSource<string>
    {
        /// <summary>
        /// Counts calls so that a test can check that blank text starts no search.
        /// </summary>
        public int Searches { get; private set; }

        public Task<List<string>> Search(string filter)
        {
            Searches++;
            return Task.FromResult(new[] { "apple", "apricot", "banana" }.Where(f => f.StartsWith(filter)).ToList());
        }
    }

    private class SlowSource : IAutoCompleteSource<string>
    {
        public Dictionary<string, TaskCompletionSource<List<string>>> Replies { get; } = [];

        /// <summary>
        /// Stores a fresh pending reply per filter; typing the same filter again replaces the
        /// earlier one.
        /// </summary>
        public Task<List<string>> Search(string filter) => (Replies[filter] = new()).Task;
    }

    [Fact]
    public void Autocomplete_keeps_only_the_reply_for_the_text_the_input_holds()
    {
        var source = new SlowSource();
        var cut = Render<AppAutocomplete<string>>(p => p.Add(a => a.Provider, source).Add(a => a.ItemTemplate, fruit => fruit));

        cut.Find("input").Input("a");
        cut.Find("input").Input("ap");
        cut.InvokeAsync(() => source.Replies["ap"].SetResult(["apple"]));
        // The reply for the older text a arrives last, yet only the reply for ap, the text the
        // input holds, is expected to stay.
        cut.InvokeAsync(() => source.Replies["a"].SetResult(["banana"]));

        cut.WaitForAssertion(() => Assert.Equal(["apple"], cut.FindAll(".item").Select(e => e.TextContent)));
    }

    [Fact]
    public void Checkbox_click_flips_Value_raises_ValueChanged_and_shows_the_check_icon()
    {
        var cut = Render<AppCheckbox>(p => p.Add(c => c.Title, "Accept").Add(c => c.ValueChanged, (bool v) => _changes.Add(v.ToString())));

        // Each click flips Value, so the raised values are True then False, and the check icon
        // shows only while checked.
        cut.Find("input").Click();
        Assert.Equal("done", cut.Find(".icon").TextContent);
        cut.Find("input").Click();

        Assert.Equal(["True", "False"], _changes);
        Assert.Empty(cut.FindAll(".icon"));
    }

    [Fact]
    public void Radio_group_raises_SelectedChanged_only_on_a_real_change_with_null_as_an_option()
    {
        var cut = Render<AppRadioGroup<string?>>(p => p
            .Add(r => r.Items, [new() { Title = "Any", Value = null }, new() { Title = "A", Value = "a" }])
            .Add(r => r.SelectedChanged, (string? v) => _changes.Add(v)));
        var buttons = () => cut.FindAll("button");
        // The null option is expected to start selected when no Selected value is given.
        Assert.Contains("selected", buttons()[0].ClassList);

        // Clicks on the option already selected raise nothing, so only the moves to a and back to
        // null are recorded.
        buttons()[0].Click();
        buttons()[1].Click();
        buttons()[1].Click();
        Assert.Contains("selected", buttons()[1].ClassList);
        buttons()[0].Click();

        Assert.Equal(["a", null], _changes);
        Assert.Contains("selected", buttons()[0].ClassList);
    }

    [Fact]
    public void Simple_input_raises_TextChanged_once_per_real_change_and_clears_by_its_button()
    {
        var cut = Render<AppSimpleInput>(p => p.Add(i => i.TextChanged, (string v) => _changes.Add(v)));
        Assert.Empty(cut.FindAll("button"));

        cut.Find("input").Input("abc");
        // Repeating the same text raises nothing; the clear button appears only while there is
        // text, and clearing raises an empty string.
        cut.Find("input").Input("abc");
        cut.Find("button").Click();

        Assert.Equal(["abc", ""], _changes);
        Assert.Empty(cut.FindAll("button"));
    }

    [Fact]
    public void Autocomplete_lists_matches_and_choosing_one_clears_the_text_closes_the_list_and_raises_ValueSelected()
    {
        var source = new FruitSource();
        var cut = Render<AppAutocomplete<string>>(p => p.Add(a => a.Provider, source)
            .Add(a => a.ItemTemplate, fruit => fruit).Add(a => a.ValueSelected, (string v) => _changes.Add(v)));

        cut.Find("input").Input("ap");
        Assert.Equal(["apple", "apricot"], cut.FindAll(".item").Select(e => e.TextContent));
        cut.FindAll(".item")[1].Click();

        Assert.Equal(["apricot"], _changes);
        Assert.Empty(cut.FindAll(".content"));
        // Choosing an item is expected to leave the input with no value attribute, that is, with
        // its text cleared.
        Assert.Null(cut.Find("input").GetAttribute("value"));
    }

    [Fact]
    public void Autocomplete_closes_on_blank_text_without_searching_and_shows_an_empty_result()
    {
        var source = new FruitSource();
        var cut = Render<AppAutocomplete<string>>(p => p.Add(a => a.Provider, source).Add(a => a.ItemTemplate, fruit => fruit));

        cut.Find("input").Input("x");
        Assert.Equal("No items", cut.Find(".content").TextContent);
        // Whitespace-only text closes the list without calling the source, so Searches stays at
        // the 1 from x.
        cut.Find("input").Input("  ");
        Assert.Empty(cut.FindAll(".content"));
        Assert.Equal(1, source.Searches);

        // A NoContentTemplate replaces the default No items text.
        cut.Render(p => p.Add(a => a.NoContentTemplate, (RenderFragment)(b => b.AddContent(0, "Nothing"))));
        cut.Find("input").Input("y");
        Assert.Equal("Nothing", cut.Find(".content").TextContent);
    }
}
