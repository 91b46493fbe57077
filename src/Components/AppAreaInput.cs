/*
 * Renders a multi-line form field on top of InputBase<string>. The markup is a wrapper div that
 * holds a textarea, an optional label, a visibility toggle when Type is "password", and a
 * ValidationMessage for ValidationFor. The textarea shows CurrentValue, and its change binder
 * writes the edited text back into CurrentValue, which InputBase then reports to the edit context.
 * The toggle button flips IsPasswordVisible, and GetInputType reads that flag on the next render.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Renrorix.Blazor.UI.Controls.Components;

public class AppAreaInput : InputBase<string>
{
    private const string AreaTypePassword = "password";
    private const string AreaTypeText = "text";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(27, "div");
        __builder.AddAttribute(28, "class", "b-form_group b-form_group_area");
        __builder.AddAttribute(29, "b-a2sps9z8fc");
        __builder.OpenElement(30, "textarea");
        __builder.AddAttribute(31, "type", GetInputType());
        __builder.AddAttribute(32, "disabled", Disabled);
        __builder.AddAttribute(33, "class", "area b-form_field effect-2 " + CssClass);
        __builder.AddAttribute(34, "placeholder", Label);
        __builder.AddAttribute(35, "id", GetId());
        __builder.AddAttribute(36, "value", BindConverter.FormatValue(CurrentValue));
        // The binder assigns the string directly to CurrentValue, and the InputBase setter raises
        // ValueChanged and notifies the edit context. SetUpdatesAttributeName tells the renderer
        // that this handler owns the value attribute.
        __builder.AddAttribute(37, "onchange", EventCallback.Factory.CreateBinder(this, value => CurrentValue = value, CurrentValue));
        __builder.SetUpdatesAttributeName("value");
        __builder.AddAttribute(38, "b-a2sps9z8fc");
        __builder.CloseElement();
        
        // The label is left out when Label is null or whitespace. When it is drawn, its for
        // attribute uses the same GetId result as the textarea, so clicking the label focuses the
        // field.
        if (!string.IsNullOrWhiteSpace(Label))
        {
            __builder.OpenElement(39, "label");
            __builder.AddAttribute(40, "class", "b-form_label");
            __builder.AddAttribute(41, "for", GetId());
            __builder.AddAttribute(42, "b-a2sps9z8fc");
            __builder.AddContent(43, Label);
            __builder.CloseElement();
        }
        
        // While the text is visible the icon reads "visibility_off", otherwise "visibility". The
        // click callback has this component as its receiver, so the component re-renders with the
        // new type.
        if (Type == AreaTypePassword)
        {
            __builder.OpenComponent<AppIconButton>(44);
            __builder.AddAttribute(45, "CssClass", "b-form_field_icon");
            __builder.AddAttribute(46, "Icon", IsPasswordVisible ? "visibility_off" : "visibility");
            __builder.AddAttribute(47, "Click", EventCallback.Factory.Create(this, ChangeVisibility));
            __builder.CloseComponent();
        }
        
        __builder.OpenComponent<ValidationMessage<string>>(48);
        __builder.AddAttribute(49, "For", ValidationFor);
        __builder.CloseComponent();
        __builder.CloseElement();
    }

    [Parameter][EditorRequired]
    public Expression<Func<string>> ValidationFor{ get; set; }
    [Parameter] public string Id { get; set; }
    [Parameter] public string Label { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public string Type { get; set; }

    /// <summary>
    /// This is plain component state, not a parameter, so a parent render does not reset it. Only
    /// ChangeVisibility changes it.
    /// </summary>
    public bool IsPasswordVisible { get; set; }

    /// <summary>
    /// With Type "password" and IsPasswordVisible true this returns "text". In every other case it
    /// returns Type unchanged, which can be null.
    /// </summary>
    private string GetInputType()
    {
        if (Type == AreaTypePassword && IsPasswordVisible)
        {
            return AreaTypeText;
        }

        return Type;
    }

    private void ChangeVisibility()
    {
        IsPasswordVisible = !IsPasswordVisible;
    }

    /// <summary>
    /// Id wins when it is set. Otherwise the id comes from Label with spaces replaced, so "Home
    /// address" gives "Home_address". With neither set the result is null and no usable id is
    /// written.
    /// </summary>
    private string GetId()
    {
        if (Id != null)
        {
            return Id;
        }
        
        if (Label != null)
        {
            return Label.Replace(" ", "_");
        }
        
        return null;
    }
        
    /// <summary>
    /// Every string is accepted as it is, and no parse error is ever reported.
    /// </summary>
    protected override bool TryParseValueFromString(string value, out string result, out string validationErrorMessage)
    {
        result = value;
        validationErrorMessage = null;

        return true;
    }
}
