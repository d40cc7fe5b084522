// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>A plain &lt;input type="number"&gt; whose value is clamped to <see cref="Min"/>/<see cref="Max"/> when they are set.</summary>
public class TelerikNumericTextBox<T> : ComponentBase
{
    private bool _minSet;
    private bool _maxSet;

    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    [Parameter] public T Value { get; set; } = default!;
    [Parameter] public EventCallback<T> ValueChanged { get; set; }
    [Parameter] public Expression<Func<T>>? ValueExpression { get; set; }

    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public T Min { get; set; } = default!;
    [Parameter] public T Max { get; set; } = default!;

    public override Task SetParametersAsync(ParameterView parameters)
    {
        _minSet = parameters.TryGetValue<T>(nameof(Min), out var min) && min is not null;
        _maxSet = parameters.TryGetValue<T>(nameof(Max), out var max) && max is not null;
        return base.SetParametersAsync(parameters);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var invalid = InputHelpers.IsInvalid(CascadedEditContext, ValueExpression);
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", InputHelpers.Css("k-numerictextbox k-input", invalid ? "k-invalid" : null));
        builder.AddAttribute(2, "style", InputHelpers.WidthStyle(Width));
        builder.OpenElement(3, "input");
        builder.AddAttribute(4, "type", "number");
        builder.AddAttribute(5, "class", "k-input-inner");
        builder.AddAttribute(6, "id", Id);
        // The value is written as culture-independent text with no display format, while the
        // Telerik box formats it by its Format parameter and the current culture.
        builder.AddAttribute(7, "value", InputHelpers.Key(Value));
        builder.AddAttribute(8, "min", _minSet ? InputHelpers.Key(Min) : null);
        builder.AddAttribute(9, "max", _maxSet ? InputHelpers.Key(Max) : null);
        // The browser's own number spinner does the stepping here, in whole units for integer
        // types and freely otherwise; the Telerik box draws its own spin buttons and steps by its
        // Step parameter, which defaults to 1.
        builder.AddAttribute(10, "step", IsIntegral ? "1" : "any");
        builder.AddAttribute(11, "aria-invalid", invalid ? "true" : null);
        builder.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
        builder.CloseElement();
        builder.CloseElement();
    }

    private static Type Underlying => Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

    private static bool IsIntegral =>
        Underlying == typeof(int) || Underlying == typeof(long) || Underlying == typeof(short) ||
        Underlying == typeof(byte) || Underlying == typeof(uint) || Underlying == typeof(ulong) ||
        Underlying == typeof(ushort) || Underlying == typeof(sbyte);

    private async Task OnChangeAsync(ChangeEventArgs e)
    {
        if (!TryParse(e.Value, out var value))
        {
            // not a number: keep the current value and show it again
            StateHasChanged();
            return;
        }

        value = Clamp(value);
        if (EqualityComparer<T>.Default.Equals(value, Value))
        {
            StateHasChanged();
            return;
        }
        Value = value;
        await InputHelpers.CommitAsync(ValueChanged, value, ValueExpression, CascadedEditContext);
    }

    private T Clamp(T value)
    {
        if (value is null)
        {
            return value;
        }
        var comparer = Comparer<T>.Default;
        if (_minSet && comparer.Compare(value, Min) < 0)
        {
            value = Min;
        }
        if (_maxSet && comparer.Compare(value, Max) > 0)
        {
            value = Max;
        }
        return value;
    }

    private static bool TryParse(object? raw, out T value)
    {
        value = default!;
        if (raw is T typed)
        {
            value = typed;
            return true;
        }

        var text = raw is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : raw?.ToString();
        if (string.IsNullOrWhiteSpace(text))
        {
            // an emptied nullable field means null; a non-nullable one keeps its value
            return Nullable.GetUnderlyingType(typeof(T)) is not null || !typeof(T).IsValueType;
        }

        text = text.Trim();
        if (!decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) &&
            !decimal.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
        {
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) &&
                (Underlying == typeof(double) || Underlying == typeof(float)))
            {
                value = (T)Convert.ChangeType(d, Underlying, CultureInfo.InvariantCulture);
                return true;
            }
            return false;
        }

        if (IsIntegral)
        {
            number = Math.Round(number, MidpointRounding.AwayFromZero);
        }
        try
        {
            value = (T)Convert.ChangeType(number, Underlying, CultureInfo.InvariantCulture);
            return true;
        }
        catch (OverflowException)
        {
            return false;
        }
    }
}
