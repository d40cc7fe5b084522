// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Telerik.Blazor.Components;

/// <summary>
/// A native &lt;input type="date"&gt; for <c>DateTime</c> or <c>DateTime?</c>. A picked date raises
/// ValueChanged, the field notification, OnChange (the boxed value) and OnClose (the "popup" closed);
/// leaving the input raises OnBlur.
/// </summary>
public class TelerikDatePicker<T> : ComponentBase
{
    private static readonly string[] ParseFormats =
    {
        "yyyy-MM-dd", "yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "o",
    };

    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    [Parameter] public T Value { get; set; } = default!;
    [Parameter] public EventCallback<T> ValueChanged { get; set; }
    [Parameter] public Expression<Func<T>>? ValueExpression { get; set; }

    [Parameter] public string? Id { get; set; }
    /// <summary>
    /// Format is never read here, so the native date input shows the browser's own date format,
    /// while Telerik shows the value in Format.
    /// </summary>
    [Parameter] public string? Format { get; set; }
    [Parameter] public DateTime Min { get; set; }
    [Parameter] public DateTime Max { get; set; }
    [Parameter] public DateTime FocusedDate { get; set; }
    [Parameter] public bool ShowWeekNumbers { get; set; }
    [Parameter] public bool ShowOtherMonthDays { get; set; } = true;
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public AdaptiveMode AdaptiveMode { get; set; }
    [Parameter] public EventCallback<object> OnChange { get; set; }
    [Parameter] public EventCallback OnBlur { get; set; }
    [Parameter] public EventCallback OnClose { get; set; }

    // Accepted for the library's markup; the native input ignores them.
    [Parameter] public string? FormatString { get; set; }
    [Parameter] public bool ShowPopupButton { get; set; } = true;
    [Parameter] public bool AutoFormat { get; set; }
    [Parameter] public bool ShowInputFieldButtons { get; set; }
    [Parameter] public object? DefaultValue { get; set; }
    [Parameter] public bool SilentAdaptiveModeOnPopupOverlayClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var invalid = InputHelpers.IsInvalid(CascadedEditContext, ValueExpression);
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", InputHelpers.Css("k-datepicker k-input", invalid ? "k-invalid" : null, Enabled ? null : "k-disabled"));
        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", "date");
        builder.AddAttribute(4, "class", "k-input-inner");
        builder.AddAttribute(5, "id", Id);
        builder.AddAttribute(6, "value", ToInputText(Value));
        // A default Min or Max here sets no limit at all, while Telerik's DatePicker defaults them
        // to 1900-01-01 and 2099-12-31.
        builder.AddAttribute(7, "min", Min == default ? null : Min.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        builder.AddAttribute(8, "max", Max == default ? null : Max.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        builder.AddAttribute(9, "disabled", !Enabled);
        builder.AddAttribute(10, "aria-invalid", invalid ? "true" : null);
        builder.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
        builder.AddAttribute(12, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnBlurAsync));
        builder.CloseElement();
        builder.CloseElement();
    }

    private static string? ToInputText(T value) => value switch
    {
        DateTime d => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
        _ => null,
    };

    private static bool IsNullable => Nullable.GetUnderlyingType(typeof(T)) is not null;

    private static bool TryParse(object? raw, out T value)
    {
        value = default!;
        DateTime date;
        switch (raw)
        {
            case DateTime d:
                date = d;
                break;
            case DateTimeOffset o:
                date = o.DateTime;
                break;
            case DateOnly o:
                date = o.ToDateTime(TimeOnly.MinValue);
                break;
            default:
                var text = raw?.ToString();
                if (string.IsNullOrWhiteSpace(text))
                {
                    // cleared: null for DateTime?, no change for DateTime
                    return IsNullable;
                }
                if (!DateTime.TryParseExact(text.Trim(), ParseFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) &&
                    !DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) &&
                    !DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    return false;
                }
                break;
        }
        value = (T)(object)date;
        return true;
    }

    private async Task OnChangeAsync(ChangeEventArgs e)
    {
        if (!Enabled || !TryParse(e.Value, out var value))
        {
            return;
        }

        if (!EqualityComparer<T>.Default.Equals(value, Value))
        {
            Value = value;
            await InputHelpers.CommitAsync(ValueChanged, value, ValueExpression, CascadedEditContext);
        }
        await OnChange.InvokeAsync(Value!);
        // OnClose follows every accepted change here because there is no popup, while Telerik
        // raises it when its calendar popup closes.
        await OnClose.InvokeAsync();
    }

    private Task OnBlurAsync(FocusEventArgs e) => OnBlur.InvokeAsync();
}
