// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Telerik.Blazor.Components;

/// <summary>Shared plumbing of the input stand-ins (not part of the public surface).</summary>
internal static class InputHelpers
{
    /// <summary>
    /// The order every input follows: first ValueChanged, then
    /// EditContext.NotifyFieldChanged(ValueExpression) when a context is cascaded.
    /// The caller raises OnChange/OnBlur/OnClose afterwards.
    /// </summary>
    internal static async Task CommitAsync<T>(EventCallback<T> valueChanged, T value,
        Expression<Func<T>>? valueExpression, EditContext? editContext)
    {
        if (valueChanged.HasDelegate)
        {
            await valueChanged.InvokeAsync(value);
        }

        if (editContext is not null && valueExpression is not null && TryField(valueExpression, out var field))
        {
            editContext.NotifyFieldChanged(field);
        }
    }

    internal static bool TryField<T>(Expression<Func<T>>? expression, out FieldIdentifier field)
    {
        field = default;
        if (expression is null)
        {
            return false;
        }
        try
        {
            field = FieldIdentifier.Create(expression);
            return true;
        }
        catch (ArgumentException)
        {
            return false;
        }
        catch (InvalidOperationException)
        {
            return false;
        }
    }

    /// <summary>True when the cascaded EditContext holds messages for the bound field.</summary>
    internal static bool IsInvalid<T>(EditContext? editContext, Expression<Func<T>>? expression) =>
        editContext is not null && TryField(expression, out var field) && editContext.GetValidationMessages(field).Any();

    internal static string Css(params string?[] parts) =>
        string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));

    internal static string? WidthStyle(string? width) =>
        string.IsNullOrWhiteSpace(width) ? null : $"width: {width};";

    /// <summary>Reads <paramref name="field"/> of <paramref name="item"/> by reflection (null when missing).</summary>
    internal static bool TryReadMember(object? item, string? field, out object? value)
    {
        value = null;
        if (item is null || string.IsNullOrEmpty(field))
        {
            return false;
        }
        var prop = item.GetType().GetProperty(field, BindingFlags.Public | BindingFlags.Instance);
        if (prop is not null && prop.GetIndexParameters().Length == 0)
        {
            value = prop.GetValue(item);
            return true;
        }
        var fld = item.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
        if (fld is not null)
        {
            value = fld.GetValue(item);
            return true;
        }
        return false;
    }

    /// <summary>Text of a list item: TextField, else a "Text" member, else the item itself.</summary>
    internal static string ItemText(object? item, string? textField)
    {
        if (TryReadMember(item, textField, out var v) || TryReadMember(item, "Text", out v))
        {
            return Format(v);
        }
        return Format(item);
    }

    /// <summary>Value of a list item: ValueField, else a "Value" member, else the item itself.</summary>
    internal static object? ItemValue(object? item, string? valueField)
    {
        if (TryReadMember(item, valueField, out var v) || TryReadMember(item, "Value", out v))
        {
            return v;
        }
        return item;
    }

    internal static string Format(object? value) => value switch
    {
        null => string.Empty,
        IFormattable f => f.ToString(null, CultureInfo.CurrentCulture),
        _ => value.ToString() ?? string.Empty,
    };

    /// <summary>Culture-independent text of a value, used for option/radio values.</summary>
    internal static string Key(object? value) => value switch
    {
        null => string.Empty,
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString() ?? string.Empty,
    };

    /// <summary>Converts a boxed value to <typeparamref name="T"/> (null gives default).</summary>
    internal static T? ConvertTo<T>(object? value)
    {
        if (value is null)
        {
            return default;
        }
        if (value is T t)
        {
            return t;
        }
        var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        try
        {
            if (target.IsEnum)
            {
                return (T)Enum.ToObject(target, value);
            }
            return (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
        catch (Exception ex) when (ex is InvalidCastException or FormatException or OverflowException or ArgumentException)
        {
            return default;
        }
    }
}
