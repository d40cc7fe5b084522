// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Telerik.Blazor.Components;

/// <summary>
/// A list of plain radio buttons, one per <see cref="Data"/> item. Text and value come from
/// <see cref="TextField"/>/<see cref="ValueField"/> by reflection. A selection raises ValueChanged,
/// the field notification and then OnChange (the boxed value); choosing the selected item again does nothing.
/// </summary>
public class TelerikRadioGroup<TItem, TValue> : ComponentBase
{
    private readonly string _name = "k-radio-" + Guid.NewGuid().ToString("N");

    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    [Parameter] public TValue Value { get; set; } = default!;
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>>? ValueExpression { get; set; }

    [Parameter] public IEnumerable<TItem>? Data { get; set; }
    [Parameter] public string? TextField { get; set; }
    [Parameter] public string? ValueField { get; set; }
    [Parameter] public RadioGroupLayout Layout { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public EventCallback<object> OnChange { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var invalid = InputHelpers.IsInvalid(CascadedEditContext, ValueExpression);
        builder.OpenElement(0, "ul");
        builder.AddAttribute(1, "class", InputHelpers.Css("k-radio-list",
            Layout == RadioGroupLayout.Horizontal ? "k-list-horizontal" : "k-list-vertical",
            invalid ? "k-invalid" : null, Enabled ? null : "k-disabled"));
        builder.AddAttribute(2, "role", "radiogroup");
        builder.AddAttribute(3, "style", Layout == RadioGroupLayout.Horizontal
            ? "list-style: none; padding-left: 0; display: flex; flex-wrap: wrap; gap: 1em;"
            : "list-style: none; padding-left: 0;");

        var index = 0;
        foreach (var item in Data ?? Enumerable.Empty<TItem>())
        {
            var value = InputHelpers.ConvertTo<TValue>(InputHelpers.ItemValue(item, ValueField))!;
            var text = InputHelpers.ItemText(item, TextField);
            var id = $"{_name}-{index}";
            var isChecked = EqualityComparer<TValue>.Default.Equals(value, Value);

            builder.OpenElement(4, "li");
            builder.AddAttribute(5, "class", "k-radio-list-item");
            builder.OpenElement(6, "input");
            builder.AddAttribute(7, "type", "radio");
            builder.AddAttribute(8, "class", InputHelpers.Css("k-radio", isChecked ? "k-checked" : null));
            builder.AddAttribute(9, "id", id);
            builder.AddAttribute(10, "name", _name);
            builder.AddAttribute(11, "value", InputHelpers.Key(value));
            builder.AddAttribute(12, "checked", isChecked);
            builder.AddAttribute(13, "disabled", !Enabled);
            builder.AddAttribute(14, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => SelectAsync(value)));
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectAsync(value)));
            builder.CloseElement();
            builder.OpenElement(15, "label");
            builder.AddAttribute(16, "class", "k-radio-label");
            builder.AddAttribute(17, "for", id);
            builder.AddContent(18, text);
            builder.CloseElement();
            builder.CloseElement();
            index++;
        }

        builder.CloseElement();
    }

    private async Task SelectAsync(TValue value)
    {
        if (!Enabled)
        {
            return;
        }
        if (EqualityComparer<TValue>.Default.Equals(value, Value))
        {
            // the browser raises click and change for one selection
            return;
        }
        Value = value;
        await InputHelpers.CommitAsync(ValueChanged, value, ValueExpression, CascadedEditContext);
        await OnChange.InvokeAsync(Value!);
    }
}
