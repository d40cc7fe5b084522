// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Telerik.Blazor.Components;

/// <summary>
/// A plain &lt;input&gt;. ValueChanged on every input, OnChange (the string as object) on change, blur or Enter.
/// </summary>
public class TelerikTextBox : ComponentBase
{
    private string? _lastReported;

    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    [Parameter] public string? Value { get; set; }
    [Parameter] public EventCallback<string?> ValueChanged { get; set; }
    [Parameter] public Expression<Func<string?>>? ValueExpression { get; set; }

    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? InputMode { get; set; }
    [Parameter] public string? AutoComplete { get; set; }
    [Parameter] public string? Placeholder { get; set; }
    [Parameter] public bool Password { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public EventCallback<object> OnChange { get; set; }

    protected override void OnInitialized()
    {
        _lastReported = Value;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var invalid = InputHelpers.IsInvalid(CascadedEditContext, ValueExpression);
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", InputHelpers.Css("k-textbox k-input", invalid ? "k-invalid" : null, Enabled ? null : "k-disabled"));
        builder.AddAttribute(2, "style", InputHelpers.WidthStyle(Width));
        builder.OpenElement(3, "input");
        builder.AddAttribute(4, "type", Password ? "password" : "text");
        builder.AddAttribute(5, "class", "k-input-inner");
        builder.AddAttribute(6, "id", Id);
        builder.AddAttribute(7, "value", Value);
        builder.AddAttribute(8, "inputmode", InputMode);
        builder.AddAttribute(9, "autocomplete", AutoComplete);
        builder.AddAttribute(10, "placeholder", Placeholder);
        builder.AddAttribute(11, "disabled", !Enabled);
        builder.AddAttribute(12, "aria-invalid", invalid ? "true" : null);
        builder.AddAttribute(13, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputAsync));
        builder.AddAttribute(14, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
        builder.AddAttribute(15, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnBlurAsync));
        builder.AddAttribute(16, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDownAsync));
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task SetValueAsync(string? value)
    {
        if (string.Equals(value, Value, StringComparison.Ordinal))
        {
            return;
        }
        Value = value;
        await InputHelpers.CommitAsync(ValueChanged, value, ValueExpression, CascadedEditContext);
    }

    private async Task ReportChangeAsync(bool force)
    {
        // change always reports; blur and Enter only when the text differs from the last report
        if (!force && string.Equals(_lastReported, Value, StringComparison.Ordinal))
        {
            return;
        }
        _lastReported = Value;
        await OnChange.InvokeAsync(Value ?? string.Empty);
    }

    private async Task OnInputAsync(ChangeEventArgs e)
    {
        if (!Enabled) return;
        await SetValueAsync(e.Value?.ToString());
    }

    private async Task OnChangeAsync(ChangeEventArgs e)
    {
        if (!Enabled) return;
        await SetValueAsync(e.Value?.ToString());
        await ReportChangeAsync(force: true);
    }

    private Task OnBlurAsync(FocusEventArgs e) => Enabled ? ReportChangeAsync(force: false) : Task.CompletedTask;

    private Task OnKeyDownAsync(KeyboardEventArgs e) =>
        Enabled && (e.Key == "Enter" || e.Code == "Enter" || e.Code == "NumpadEnter")
            ? ReportChangeAsync(force: false)
            : Task.CompletedTask;
}
