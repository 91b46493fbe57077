/*
 * Renders a string text field bound through InputBase, with the label used as both placeholder and
 * label element, an optional show-password button and a validation message. Edits flow from the
 * input's change event into CurrentValue. IsPasswordVisible switches the rendered input type
 * between password and text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppInput : InputBase<string>
{
    [Parameter, EditorRequired]
    public Expression<Func<string>>? ValidationFor { get; set; }
    
    [Parameter]
    public string? Id { get; set; }

    [Parameter]
    public string? Label { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public string? Type { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    public bool IsPasswordVisible { get; set; }

    /// <summary>
    /// Only a password field that has been toggled visible renders as text; any other Type passes
    /// through unchanged.
    /// </summary>
    private string? GetInputType() => Type == "password" && IsPasswordVisible ? "text" : Type;

    private void ChangeVisibility()
    {
        IsPasswordVisible = !IsPasswordVisible;
    }

    /// <summary>
    /// Id takes precedence; otherwise the label is used with spaces turned into underscores, so
    /// "First name" gives "First_name". The input and the label share this value, so the label's
    /// for attribute points at the input.
    /// </summary>
    private string? GetId()
    {
        if (Id is not null)
        {
            return Id;
        }

        if (Label is not null)
        {
            return Label.Replace(" ", "_");
        }
        
        return null;
    }
    
    /// <summary>
    /// Every string, null included, is accepted unchanged with no error message.
    /// </summary>
    protected override bool TryParseValueFromString(string? value, out string result, out string? validationErrorMessage)
    {
        result = value;
        validationErrorMessage = null;
        return true;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "b-form_group");

        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", GetInputType());
        builder.AddAttribute(4, "disabled", Disabled);
        builder.AddAttribute(5, "class", "b-form_field effect-2 " + CssClass);
        builder.AddAttribute(6, "placeholder", Label);
        builder.AddAttribute(7, "id", GetId());
        builder.AddAttribute(8, "value", BindConverter.FormatValue(CurrentValue));
        // Writes CurrentValue on the change event, not on each keystroke, and InputBase then
        // notifies the EditContext that the field changed.
        builder.AddAttribute(9, "onchange", EventCallback.Factory.CreateBinder(this, value => CurrentValue = value, CurrentValue));
        // Tells the renderer that the browser updates value itself, which keeps the render tree in
        // step with what was typed.
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();

        builder.AddMarkupContent(10, "<span class=\"b-form_field_focus-border\"></span>");

        if (!string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenElement(11, "label");
            builder.AddAttribute(12, "class", "b-form_label");
            builder.AddAttribute(13, "for", GetId());
            builder.AddContent(14, Label);
            builder.CloseElement();
        }

        if (Type == "password")
        {
            builder.OpenComponent<AppIconButton>(15);
            builder.AddAttribute(16, "CssClass", "b-form_field_icon");
            builder.AddAttribute(17, "Icon", IsPasswordVisible ? "visibility_off" : "visibility");
            builder.AddAttribute(18, "Click", EventCallback.Factory.Create(this, ChangeVisibility));
            builder.CloseComponent();
        }

        // Messages come from ValidationFor, not from the bound value expression, so it must point
        // at the same field. ValidationMessage also needs a cascading EditContext.
        builder.OpenComponent<ValidationMessage<string>>(19);
        builder.AddAttribute(20, "For", ValidationFor);
        builder.CloseComponent();

        if (ChildContent != null)
        {
            builder.AddContent(21, ChildContent);
        }

        builder.CloseElement();
    }
}
