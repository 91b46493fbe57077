/*
 * Drives a rendered ModalContainer through a real DialogService and checks what it shows.
 * NoteDialog renders its Data on an ok button, which closes with Data plus an exclamation mark.
 * Its cancel button closes without a result, and every result lands in _results. xUnit builds a
 * new instance per test, so each test starts with an empty stack and a freshly rendered container.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Renrorix.Blazor.UI.Controls.Interfaces;
using Renrorix.Blazor.UI.Controls.Modals;
using Renrorix.Blazor.UI.Controls.Services;

namespace Renrorix.Blazor.UI.Controls.Tests;

public class DialogTests : BunitContext
{
    private readonly IDialogService _dialogs = new DialogService();
    private readonly IRenderedComponent<ModalContainer> _cut;
    private readonly List<string> _results = [];

    public DialogTests()
    {
        // Registered before the render so that the container and every dialog inject this same
        // instance.
        Services.AddSingleton(_dialogs);
        _cut = Render<ModalContainer>();
    }

    private class NoteDialog : DialogWithDataAndResult<string, string>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "ok");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create(this, () => Close(Data + "!")));
            builder.AddContent(3, Data);
            builder.CloseElement();
            builder.OpenElement(4, "button");
            builder.AddAttribute(5, "class", "cancel");
            // The method group resolves to the parameterless Close, which does not invoke
            // Callback.
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create(this, Close));
            builder.CloseElement();
        }
    }

    private class DataDialog : DialogWithData<string>;

    private void Open(string data, ModalContainerOptions options = default) =>
        _cut.InvokeAsync(() => _dialogs.Open<NoteDialog, string, string>(data, _results.Add, options));

    /// <summary>
    /// Lists the Data of each shown dialog in render order, read from its ok button.
    /// </summary>
    private string[] Shown() => _cut.FindAll(".b-dialog_show .ok").Select(e => e.TextContent).ToArray();

    [Fact]
    public void Dialog_shows_its_data_and_Close_with_a_result_removes_it_and_hands_the_result_on()
    {
        Open("hi");
        Assert.Equal(["hi"], Shown());
        Assert.Single(_cut.FindAll(".b-dialog-overlay"));

        _cut.Find(".ok").Click();

        Assert.Empty(_cut.FindAll(".b-dialog_show"));
        Assert.Equal(["hi!"], _results);
    }

    [Fact]
    public void Close_and_CloseLast_close_the_newest_and_CloseAll_closes_all()
    {
        Open("one");
        Open("two");
        Open("three");

        // Cancel on the third dialog closes the newest; then CloseLast and CloseAll empty the
        // rest, and no result is handed on.
        _cut.FindAll(".cancel")[2].Click();
        Assert.Equal(["one", "two"], Shown());
        _cut.InvokeAsync(_dialogs.CloseLast);
        Assert.Equal(["one"], Shown());
        _cut.InvokeAsync(_dialogs.CloseAll);
        Assert.Empty(Shown());
        Assert.Empty(_results);
    }

    [Fact]
    public void Open_overloads_pass_Data_and_Callback_only_where_they_take_them()
    {
        _dialogs.Open<NoteDialog>();
        _dialogs.Open<DataDialog, string>("d");
        // The argument type picks the overload: a string goes to Data and a method group goes to
        // Callback, while no argument gives an empty dictionary.
        _dialogs.Open<NoteDialog, string>(_results.Add);

        Assert.Equal(["", "Data", "Callback"], _dialogs.Dialogs.Select(d => string.Join(",", d.Parameters.Keys)));
        Assert.Equal([typeof(NoteDialog), typeof(DataDialog), typeof(NoteDialog)], _dialogs.Dialogs.Select(d => d.Type));
    }

    [Fact]
    public void Options_give_their_classes()
    {
        Open("a");
        Open("b", new ModalContainerOptions { Background = DialogBackground.Blur, Position = DialogPosition.Top, Size = ModalContainerOptionsSize.Large });

        var classes = _cut.FindAll(".b-dialog_show").Select(e => e.ClassName).ToArray();
        // Default options give the lower-cased default, center and default classes.
        Assert.Equal("b-dialog_show b-dialog_background-default b-dialog_position-center b-dialog_size-default", classes[0]);
        Assert.Equal("b-dialog_show b-dialog_background-blur b-dialog_position-top b-dialog_size-large", classes[1]);
    }
}
