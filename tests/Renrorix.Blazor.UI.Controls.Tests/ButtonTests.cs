/*
 * Checks the button-like controls and the loader. Click handlers that return a pending task keep a
 * control in its running state. While the task is pending, the tests look at the spinner and the
 * disabled state and check that repeated clicks are ignored, then complete the task. xUnit makes a
 * new instance per test, so the click counter and the pending task start fresh each time.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Renrorix.Blazor.UI.Controls.Components;
using Renrorix.Blazor.UI.Controls.Enums;

namespace Renrorix.Blazor.UI.Controls.Tests;

public class ButtonTests : BunitContext
{
    /// <summary>
    /// Never completes until a test calls SetResult, so a click handled by SlowClick stays running.
    /// </summary>
    private readonly TaskCompletionSource _click = new();
    private int _clicks;

    /// <summary>
    /// Counts each call the control makes and returns the shared pending task.
    /// </summary>
    private Task SlowClick()
    {
        _clicks++;
        return _click.Task;
    }

    [Fact]
    public void Button_is_disabled_with_a_spinner_while_Click_runs_and_ignores_a_second_click()
    {
        var cut = Render<AppButton>(p => p.Add(b => b.Text, "Save").Add(b => b.Click, SlowClick));

        cut.Find("button").Click();
        // The second click lands while the first is still running and is expected to be ignored,
        // so the count stays 1.
        cut.Find("button").Click();

        Assert.Equal(1, _clicks);
        Assert.True(cut.Find("button").HasAttribute("disabled"));
        Assert.NotNull(cut.Find(".loader"));
        _click.SetResult();
        // Completing the task lets the control's continuation re-render later, so the check waits
        // and retries instead of asserting at once.
        cut.WaitForAssertion(() => Assert.Equal("Save", cut.Find(".title").TextContent));
        Assert.False(cut.Find("button").HasAttribute("disabled"));
    }

    [Fact]
    public async Task Button_returns_to_normal_when_Click_throws()
    {
        var cut = Render<AppButton>(p => p.Add(b => b.Text, "Save").Add(b => b.Click, async () =>
        {
            // Yield makes the handler throw after its first await, so the failure comes from the
            // awaited task rather than during the click call.
            await Task.Yield();
            throw new InvalidOperationException();
        }));

        await cut.Find("button").ClickAsync(new());

        // The exception surfaces through the renderer's unhandled exception task, and the button
        // is still expected to leave its disabled state.
        Assert.IsType<InvalidOperationException>(await Renderer.UnhandledException);
        Assert.False(cut.Find("button").HasAttribute("disabled"));
    }

    [Theory]
    [InlineData(false, 0)]
    [InlineData(true, 1)]
    public void Button_inside_a_form_submits_it_only_with_IsSubmit(bool isSubmit, int submits)
    {
        var submitted = 0;
        var cut = Render<EditForm>(p => p.Add(f => f.Model, new object()).Add(f => f.OnSubmit, () => submitted++)
            .Add(f => f.ChildContent, _ => b =>
            {
                b.OpenComponent<AppButton>(0);
                b.AddAttribute(1, "IsSubmit", isSubmit);
                // The callback counts clicks so the test can tell the click ran even when no
                // submit follows.
                b.AddAttribute(2, "Click", EventCallback.Factory.Create(this, () => _clicks++));
                b.CloseComponent();
            }));

        cut.Find("button").Click();

        Assert.Equal(1, _clicks);
        Assert.Equal(submits, submitted);
    }

    [Theory]
    [InlineData(AppButtonStyle.Normal, "b-button_normal")]
    [InlineData(AppButtonStyle.Small, "b-button_small")]
    [InlineData(AppButtonStyle.SmallChip, "b-button_small_chip")]
    [InlineData(AppButtonStyle.SmallInverted, "b-button_small_inversed")]
    public void Button_style_gives_its_class(AppButtonStyle style, string cssClass)
    {
        var cut = Render<AppButton>(p => p.Add(b => b.Style, style));

        Assert.Contains(cssClass, cut.Find("button").ClassList);
    }

    [Fact]
    public void Icon_button_is_plain_or_submit_shows_selected_and_raises_Click()
    {
        var cut = Render<AppIconButton>(p => p.Add(b => b.Icon, "menu").Add(b => b.Click, () => _clicks++));
        Assert.Equal("button", cut.Find("button").GetAttribute("type"));
        Assert.DoesNotContain("selected", cut.Find("button").ClassList);

        // Re-rendering with new parameters shows IsSubmit switching the type to submit and
        // Selected adding its class.
        cut.Render(p => p.Add(b => b.IsSubmit, true).Add(b => b.Selected, true));
        cut.Find("button").Click();

        Assert.Equal("submit", cut.Find("button").GetAttribute("type"));
        Assert.Contains("selected", cut.Find("button").ClassList);
        Assert.Equal(1, _clicks);
    }

    [Fact]
    public void Chip_shows_icon_and_close_mark_over_end_icon_and_raises_Click()
    {
        var cut = Render<AppChip>(p => p.Add(c => c.Title, "Tag").Add(c => c.Icon, "star").Add(c => c.IconEnd, "add")
            .Add(c => c.CanClose, true).Add(c => c.Click, () => _clicks++));

        cut.Find("button").Click();

        // With CanClose set, the end slot shows the cancel mark; after CanClose is turned off, the
        // same slot shows IconEnd.
        Assert.Equal("star", cut.Find(".icon").TextContent);
        Assert.Equal("cancel", cut.Find(".close").TextContent);
        Assert.Equal(1, _clicks);
        cut.Render(p => p.Add(c => c.CanClose, false));
        Assert.Equal("add", cut.Find(".close").TextContent);
    }

    [Fact]
    public void Disabled_chip_ignores_clicks()
    {
        var cut = Render<AppChip>(p => p.Add(c => c.Disabled, true).Add(c => c.Click, () => _clicks++));

        cut.Find("button").Click();

        Assert.Equal(0, _clicks);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Chip_shows_its_loader_only_with_ShowIsLoadingState_while_Click_runs(bool showIsLoadingState)
    {
        var cut = Render<AppChip>(p => p.Add(c => c.ShowIsLoadingState, showIsLoadingState).Add(c => c.Click, SlowClick));

        cut.Find("button").Click();
        cut.Find("button").Click();

        Assert.Equal(1, _clicks);
        // Exactly one loader is expected while running if the flag is set, and none otherwise.
        Assert.Equal(showIsLoadingState, cut.FindAll(".b-loader").Count == 1);
        _click.SetResult();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".b-loader")));
    }

    [Fact]
    public void Loader_is_rounded_only_when_Rounded_is_set()
    {
        var cut = Render<AppControlLoader>();
        Assert.DoesNotContain("rounded", cut.Find(".b-loader_container").ClassList);

        cut.Render(p => p.Add(l => l.Rounded, true));
        Assert.Contains("rounded", cut.Find(".b-loader_container").ClassList);
    }

    [Fact]
    public void Chip_button_shows_a_spinner_while_Click_runs_and_ignores_repeated_clicks()
    {
        var cut = Render<AppChipButton>(p => p.Add(c => c.Title, "Go").Add(c => c.Click, SlowClick));

        cut.Find("button").Click();
        cut.Find("button").Click();

        Assert.Equal(1, _clicks);
        Assert.NotNull(cut.Find(".loader"));
        _click.SetResult();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".loader")));
    }
}
