// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Telerik.Blazor.Components;

/// <summary>
/// A plain &lt;select&gt;. Text and value of an item come from <see cref="TextField"/>/<see cref="ValueField"/>
/// by reflection; an item without such members (e.g. an <c>int</c>) is its own text and value.
/// <see cref="DefaultText"/> adds an empty first option meaning <c>default(TValue)</c>.
/// Option values are the culture-independent text of the item values.
/// </summary>
public class TelerikDropDownList<TItem, TValue> : ComponentBase
{
    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    [Parameter] public TValue Value { get; set; } = default!;
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>>? ValueExpression { get; set; }

    [Parameter] public IEnumerable<TItem>? Data { get; set; }
    [Parameter] public string? TextField { get; set; }
    [Parameter] public string? ValueField { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? DefaultText { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    /// <summary>
    /// Filterable, Virtual, AdaptiveMode, ScrollMode, ItemHeight, PageSize and FilterOperator are
    /// accepted and ignored in this stub, which always lists every item in a native select; the
    /// Telerik dropdown uses them for a filter box, virtual scrolling and adaptive rendering of its
    /// popup.
    /// </summary>
    [Parameter] public bool Filterable { get; set; }
    [Parameter] public bool Virtual { get; set; }
    [Parameter] public AdaptiveMode AdaptiveMode { get; set; }
    [Parameter] public DropDownScrollMode ScrollMode { get; set; }
    [Parameter] public decimal ItemHeight { get; set; }
    [Parameter] public int PageSize { get; set; }
    [Parameter] public StringFilterOperator FilterOperator { get; set; }
    [Parameter] public EventCallback<object> OnChange { get; set; }
    [Parameter] public EventCallback OnBlur { get; set; }
    [Parameter] public EventCallback OnClose { get; set; }
    [Parameter] public RenderFragment? DropDownListSettings { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    private List<(string Key, string Text, TValue Value)> Options()
    {
        var list = new List<(string, string, TValue)>();
        foreach (var item in Data ?? Enumerable.Empty<TItem>())
        {
            var value = InputHelpers.ConvertTo<TValue>(InputHelpers.ItemValue(item, ValueField))!;
            list.Add((InputHelpers.Key(value), InputHelpers.ItemText(item, TextField), value));
        }
        return list;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var options = Options();
        var selected = options.FindIndex(o => EqualityComparer<TValue>.Default.Equals(o.Value, Value));
        var hasDefault = !string.IsNullOrEmpty(DefaultText);
        var invalid = InputHelpers.IsInvalid(CascadedEditContext, ValueExpression);

        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", InputHelpers.Css("k-dropdownlist k-picker", Class, invalid ? "k-invalid" : null, Enabled ? null : "k-disabled"));
        builder.AddAttribute(2, "style", InputHelpers.WidthStyle(Width));

        builder.OpenElement(3, "select");
        builder.AddAttribute(4, "class", "k-input-inner");
        builder.AddAttribute(5, "style", "width: 100%;");
        builder.AddAttribute(6, "id", Id);
        builder.AddAttribute(7, "disabled", !Enabled);
        builder.AddAttribute(8, "aria-invalid", invalid ? "true" : null);
        builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSelectAsync));
        builder.AddAttribute(10, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnBlurAsync));
        builder.AddAttribute(11, "value", selected < 0 ? "" : options[selected].Key);

        if (hasDefault || selected < 0)
        {
            // DefaultText, or an empty placeholder while the value matches no item
            builder.OpenElement(12, "option");
            builder.AddAttribute(13, "value", "");
            builder.AddAttribute(14, "selected", selected < 0);
            builder.AddAttribute(15, "hidden", !hasDefault);
            builder.AddContent(16, DefaultText);
            builder.CloseElement();
        }

        for (var i = 0; i < options.Count; i++)
        {
            builder.OpenElement(17, "option");
            builder.AddAttribute(18, "value", options[i].Key);
            builder.AddAttribute(19, "selected", i == selected);
            builder.AddContent(20, options[i].Text);
            builder.CloseElement();
        }
        builder.CloseElement();

        // DropDownListPopupSettings and friends register here; they render nothing.
        builder.AddContent(21, DropDownListSettings);
        builder.AddContent(22, ChildContent);
        builder.CloseElement();
    }

    private async Task OnSelectAsync(ChangeEventArgs e)
    {
        if (!Enabled)
        {
            return;
        }

        var key = e.Value?.ToString() ?? string.Empty;
        TValue value;
        if (key.Length == 0 && !string.IsNullOrEmpty(DefaultText))
        {
            value = default!;
        }
        else
        {
            var options = Options();
            var index = options.FindIndex(o => o.Key == key);
            if (index < 0)
            {
                // also accept the item text
                index = options.FindIndex(o => o.Text == key);
            }
            if (index < 0)
            {
                return;
            }
            value = options[index].Value;
        }

        if (!EqualityComparer<TValue>.Default.Equals(value, Value))
        {
            Value = value;
            await InputHelpers.CommitAsync(ValueChanged, value, ValueExpression, CascadedEditContext);
        }
        await OnChange.InvokeAsync(Value!);
        // A native select has no popup, so OnClose is raised here after every handled selection;
        // the Telerik component raises it when its popup closes.
        await OnClose.InvokeAsync();
    }

    private Task OnBlurAsync(FocusEventArgs e) => OnBlur.InvokeAsync();
}
