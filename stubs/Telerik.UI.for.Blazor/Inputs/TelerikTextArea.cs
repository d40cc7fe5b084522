// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Telerik.Blazor.Components;

/// <summary>A plain &lt;textarea&gt;. <see cref="AutoSize"/> is a string; "true" lets it grow with its content.</summary>
public class TelerikTextArea : ComponentBase
{
    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    [Parameter] public string? Value { get; set; }
    [Parameter] public EventCallback<string?> ValueChanged { get; set; }
    [Parameter] public Expression<Func<string?>>? ValueExpression { get; set; }

    [Parameter] public string? Width { get; set; }
    [Parameter] public string? AutoSize { get; set; }
    [Parameter] public EventCallback OnBlur { get; set; }

    /// <summary>
    /// AutoSize is a string here and only "true" turns it on, while Telerik declares AutoSize as a
    /// bool.
    /// </summary>
    private bool IsAutoSize => string.Equals(AutoSize?.Trim(), "true", StringComparison.OrdinalIgnoreCase);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var invalid = InputHelpers.IsInvalid(CascadedEditContext, ValueExpression);
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", InputHelpers.Css("k-textarea k-input", invalid ? "k-invalid" : null));
        builder.AddAttribute(2, "style", InputHelpers.WidthStyle(Width));
        builder.OpenElement(3, "textarea");
        builder.AddAttribute(4, "class", InputHelpers.Css("k-input-inner", IsAutoSize ? "k-resize-none" : null));
        builder.AddAttribute(5, "style", IsAutoSize ? "field-sizing: content; min-height: 3em; resize: none; width: 100%;" : "width: 100%;");
        builder.AddAttribute(6, "value", Value);
        builder.AddAttribute(7, "aria-invalid", invalid ? "true" : null);
        builder.AddAttribute(8, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputAsync));
        builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputAsync));
        builder.AddAttribute(10, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnBlurAsync));
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task OnInputAsync(ChangeEventArgs e)
    {
        var value = e.Value?.ToString();
        if (string.Equals(value, Value, StringComparison.Ordinal))
        {
            return;
        }
        Value = value;
        await InputHelpers.CommitAsync(ValueChanged, value, ValueExpression, CascadedEditContext);
    }

    private Task OnBlurAsync(FocusEventArgs e) => OnBlur.InvokeAsync();
}
