// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>A plain &lt;input type="checkbox"&gt;; the library binds it to <c>bool</c>.</summary>
public class TelerikCheckBox<TValue> : ComponentBase
{
    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    [Parameter] public TValue Value { get; set; } = default!;
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>>? ValueExpression { get; set; }

    [Parameter] public string? Id { get; set; }

    /// <summary>
    /// A null or false value shows unchecked and no third state is drawn; the Telerik checkbox can
    /// show an indeterminate state through its Indeterminate parameter.
    /// </summary>
    private bool IsChecked => Value is true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var invalid = InputHelpers.IsInvalid(CascadedEditContext, ValueExpression);
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "checkbox");
        builder.AddAttribute(2, "class", InputHelpers.Css("k-checkbox", IsChecked ? "k-checked" : null, invalid ? "k-invalid" : null));
        builder.AddAttribute(3, "id", Id);
        builder.AddAttribute(4, "checked", IsChecked);
        builder.AddAttribute(5, "aria-invalid", invalid ? "true" : null);
        builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
        builder.CloseElement();
    }

    private static bool ToBool(object? raw) => raw switch
    {
        bool b => b,
        string s => s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("on", StringComparison.OrdinalIgnoreCase),
        _ => false,
    };

    private async Task OnChangeAsync(ChangeEventArgs e)
    {
        var isChecked = ToBool(e.Value);
        var value = InputHelpers.ConvertTo<TValue>(isChecked)!;
        if (EqualityComparer<TValue>.Default.Equals(value, Value))
        {
            return;
        }
        Value = value;
        await InputHelpers.CommitAsync(ValueChanged, value, ValueExpression, CascadedEditContext);
    }
}
