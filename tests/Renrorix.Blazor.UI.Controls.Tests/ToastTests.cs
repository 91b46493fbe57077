/*
 * Checks the toast container against a real toast service registered as a singleton. Each test
 * shows toasts through the service on the renderer's dispatcher, then reads the rendered snackbar
 * texts, classes, links and show events.
 */
using Microsoft.Extensions.DependencyInjection;
using Renrorix.Blazor.UI.Controls.Components;
using Renrorix.Blazor.UI.Controls.Interfaces;
using Renrorix.Blazor.UI.Controls.Models.Toast;
using Renrorix.Blazor.UI.Controls.Services;

namespace Renrorix.Blazor.UI.Controls.Tests;

public class ToastTests : BunitContext
{
    private readonly IToastService _toasts = new ToastService();
    private readonly IRenderedComponent<AppToastContainer> _cut;

    public ToastTests()
    {
        // Registered before the first render, so the container can resolve the same instance the
        // tests call.
        Services.AddSingleton(_toasts);
        _cut = Render<AppToastContainer>();
    }

    private string[] Texts() => _cut.FindAll(".snackbar .text").Select(e => e.TextContent).ToArray();

    [Fact]
    public async Task Info_toast_appears_turns_active_and_is_removed_after_its_time()
    {
        // Showing from inside InvokeAsync lets the resulting re-render run on the renderer's
        // dispatcher.
        await _cut.InvokeAsync(() => _toasts.ShowInfo("Saved", TimeSpan.FromMilliseconds(300)));

        Assert.Equal(["Saved"], Texts());
        _cut.WaitForAssertion(() => Assert.Contains("active", _cut.Find(".snackbar").ClassList));
        // A 300 ms toast is given up to three seconds to disappear.
        _cut.WaitForAssertion(() => Assert.Empty(Texts()), TimeSpan.FromSeconds(3));
    }

    [Fact]
    public async Task Toasts_show_newest_first_with_an_error_from_an_exception()
    {
        var types = new List<ToastType>();
        _toasts.OnShow += data => types.Add(data.Type);

        await _cut.InvokeAsync(_toasts.ShowInDev);
        await _cut.InvokeAsync(() => _toasts.ShowError(new InvalidOperationException("Broken")));

        // The error, shown second, renders first.
        Assert.Equal(["Broken", "This feature is still in development."], Texts());
        // Events still arrive in call order, so Common from ShowInDev comes first.
        Assert.Equal([ToastType.Common, ToastType.Error], types);
    }

    [Fact]
    public async Task Link_shows_only_with_both_text_and_url()
    {
        await _cut.InvokeAsync(() => _toasts.Show(new ToastData { Text = "a", LinkText = "Open", Time = TimeSpan.FromSeconds(5) }));
        // Link text without a URL renders no anchor.
        Assert.Empty(_cut.FindAll("a"));

        await _cut.InvokeAsync(() => _toasts.Show(new ToastData { Text = "b", LinkText = "Open", LinkUrl = "/x", Time = TimeSpan.FromSeconds(5) }));
        Assert.Equal("/x", _cut.Find("a").GetAttribute("href"));
    }
}
