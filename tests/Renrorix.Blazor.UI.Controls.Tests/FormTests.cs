/*
 * Renders AppInput and AppAreaInput inside an EditForm bound to a Person whose Name is required,
 * and checks FormError. The same expression is bound as ValueExpression and as ValidationFor,
 * which lets the field find the validation messages for Name. A test class instance is built per
 * test, so _person starts blank.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Renrorix.Blazor.UI.Controls.Components;

namespace Renrorix.Blazor.UI.Controls.Tests;

public class FormTests : BunitContext
{
    private class Person
    {
        [Required]
        public string Name { get; set; } = "";
    }

    private readonly Person _person = new();

    private IRenderedComponent<EditForm> RenderForm<TInput>(string label, string? type = null) where TInput : InputBase<string>
    {
        // One expression serves both binding and validation, so both name the same field.
        Expression<Func<string>> field = () => _person.Name;
        return Render<EditForm>(p => p.Add(f => f.Model, _person).Add(f => f.ChildContent, (RenderFragment<EditContext>)(_ => b =>
        {
            b.OpenComponent<DataAnnotationsValidator>(0);
            b.CloseComponent();
            b.OpenComponent<TInput>(1);
            b.AddAttribute(2, "Value", _person.Name);
            b.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _person.Name = v));
            b.AddAttribute(4, "ValueExpression", field);
            b.AddAttribute(5, "ValidationFor", field);
            b.AddAttribute(6, "Label", label);
            b.AddAttribute(7, "Type", type);
            b.CloseComponent();
        })));
    }

    [Theory]
    [InlineData("input")]
    [InlineData("textarea")]
    public void Field_binds_through_the_EditContext_with_label_id_and_password_reveal(string element)
    {
        // Both controls are expected to behave alike, so the theory runs the same steps against
        // input and textarea.
        var form = element == "input" ? RenderForm<AppInput>("User name", "password") : RenderForm<AppAreaInput>("User name", "password");

        form.Find(element).Change("Ann");

        Assert.Equal("Ann", _person.Name);
        // The id is expected to come from the label with the space turned into an underscore, and
        // the label's for attribute points at it.
        Assert.Equal("User_name", form.Find(element).Id);
        Assert.Equal("User_name", form.Find("label").GetAttribute("for"));
        Assert.Equal("password", form.Find(element).GetAttribute("type"));
        // With type password a reveal button is rendered, and clicking it switches the type to
        // text.
        form.Find("button").Click();
        Assert.Equal("text", form.Find(element).GetAttribute("type"));
    }

    [Theory]
    [InlineData("input")]
    [InlineData("textarea")]
    public void Field_shows_the_validation_message_for_ValidationFor(string element)
    {
        var form = element == "input" ? RenderForm<AppInput>("Name") : RenderForm<AppAreaInput>("Name");
        // With no Type given there is no reveal button.
        Assert.Empty(form.FindAll("button"));

        // Submitting with the empty Name fails the Required rule.
        form.Find("form").Submit();

        Assert.Contains("required", form.Find(".validation-message").TextContent);
    }

    [Fact]
    public void Form_error_shows_its_message_only_while_Error_is_set()
    {
        var cut = Render<FormError>();
        Assert.Empty(cut.FindAll("div.error"));

        cut.Render(p => p.Add(e => e.Error, new ErrorDetails { Message = "Wrong password" }));

        Assert.Equal("Wrong password", cut.Find("div.error").TextContent);
    }
}
