// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// Renders the input component that matches the type of <c>model.&lt;field&gt;</c>, bound to that
/// property by reflection. Used by <see cref="FormItem"/> without a template and by the grid's
/// generated editors.
/// </summary>
internal static class PropertyEditor
{
    internal static RenderFragment For(object model, string field, bool textArea, Action? onChanged = null)
    {
        if (model is null || string.IsNullOrEmpty(field))
        {
            return _ => { };
        }

        var prop = model.GetType().GetProperty(field, BindingFlags.Public | BindingFlags.Instance);
        if (prop is null || !prop.CanRead)
        {
            return _ => { };
        }

        var type = prop.PropertyType;
        var underlying = Nullable.GetUnderlyingType(type) ?? type;

        Type? component = null;
        if (type == typeof(string))
        {
            component = textArea ? typeof(TelerikTextArea) : typeof(TelerikTextBox);
        }
        else if (underlying == typeof(DateTime))
        {
            component = typeof(TelerikDatePicker<>).MakeGenericType(type);
        }
        else if (underlying == typeof(bool))
        {
            component = typeof(TelerikCheckBox<>).MakeGenericType(type);
        }
        else if (IsNumber(underlying))
        {
            component = typeof(TelerikNumericTextBox<>).MakeGenericType(type);
        }
        else if (underlying.IsEnum)
        {
            component = typeof(TelerikDropDownList<,>).MakeGenericType(underlying, type);
        }

        if (component is null || !prop.CanWrite)
        {
            // Not editable here: show the value as plain text.
            return builder =>
            {
                builder.OpenElement(0, "span");
                builder.AddAttribute(1, "class", "k-form-field-value");
                builder.AddContent(2, prop.GetValue(model)?.ToString());
                builder.CloseElement();
            };
        }

        var method = typeof(PropertyEditor)
            .GetMethod(nameof(Build), BindingFlags.NonPublic | BindingFlags.Static)!
            .MakeGenericMethod(type);
        return (RenderFragment)method.Invoke(null, new object?[] { model, prop, component, underlying, onChanged })!;
    }

    private static RenderFragment Build<T>(object model, PropertyInfo prop, Type component, Type underlying, Action? onChanged)
    {
        var expression = Expression.Lambda<Func<T>>(
            Expression.Property(Expression.Constant(model), prop));

        Action<T> setter = value =>
        {
            prop.SetValue(model, value);
            onChanged?.Invoke();
        };
        var valueChanged = new EventCallback<T>(null, setter);

        return builder =>
        {
            builder.OpenComponent(0, component);
            builder.AddAttribute(1, "Value", (T)prop.GetValue(model)!);
            builder.AddAttribute(2, "ValueChanged", valueChanged);
            builder.AddAttribute(3, "ValueExpression", expression);
            if (component != typeof(TelerikTextArea))
            {
                builder.AddAttribute(4, "Id", prop.Name);
            }
            if (underlying.IsEnum)
            {
                builder.AddAttribute(5, "Data", Enum.GetValues(underlying));
            }
            if (component == typeof(TelerikTextArea))
            {
                builder.AddAttribute(6, "AutoSize", "true");
            }
            builder.CloseComponent();
        };
    }

    private static bool IsNumber(Type t) =>
        t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) ||
        t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort) || t == typeof(sbyte) ||
        t == typeof(decimal) || t == typeof(double) || t == typeof(float);
}
