// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Internal plumbing of the grid: the cascaded host interface, the row context of command cells,
// the deferred body renderer, reflection helpers and the JS callback target.
using System.Collections;
using System.Globalization;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Telerik.Blazor.Components;

/// <summary>What the grid's children (columns, buttons, search box, settings, export) see of the nearest grid.</summary>
internal interface IGridHost
{
    void RegisterColumn(object column);
    void UnregisterColumn(object column);

    GridValidationSettings? ValidationSettings { get; set; }
    GridPopupEditSettings? PopupEditSettings { get; set; }
    GridPopupEditFormSettings? PopupEditFormSettings { get; set; }
    GridExcelExport? ExcelExport { get; set; }

    /// <summary>Runs the built-in command (Add, Delete, ExcelExport, Edit, Save, Cancel) or raises OnCommand.</summary>
    Task ExecuteCommandAsync(string? command, GridRowContext? row, GridCommandEventArgs args);

    void SetSearch(string? text);
}

/// <summary>Cascaded around the content of a command cell, so that its buttons know their row.</summary>
internal sealed class GridRowContext
{
    public GridRowContext(IGridHost host, object item)
    {
        Host = host;
        Item = item;
    }

    public IGridHost Host { get; }
    public object Item { get; }
}

/// <summary>
/// Renders its content after the components before it in the same render pass: the grid puts its column
/// declarations first and the table in here, so the table sees every column with its current parameters.
/// </summary>
internal sealed class GridDefer : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        => builder.AddContent(0, ChildContent);
}

/// <summary>Target of the JS outside-click listener (telerikStandIn.addOutsideClick calls OnOutsideClick).</summary>
internal sealed class GridOutsideClickTarget
{
    private readonly Func<Task> callback;

    public GridOutsideClickTarget(Func<Task> callback) => this.callback = callback;

    [JSInvokable]
    public Task OnOutsideClick() => callback();
}

internal static class GridReflection
{
    private const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance;

    /// <summary>The property for a (possibly dotted) field path on the given type, or null.</summary>
    public static PropertyInfo? GetProperty(Type type, string? field)
    {
        if (string.IsNullOrEmpty(field))
        {
            return null;
        }

        PropertyInfo? prop = null;
        foreach (var part in field.Split('.'))
        {
            prop = FindProperty(type, part);
            if (prop is null)
            {
                return null;
            }
            type = prop.PropertyType;
        }
        return prop;
    }

    private static PropertyInfo? FindProperty(Type type, string name)
    {
        try
        {
            return type.GetProperty(name, Flags);
        }
        catch (AmbiguousMatchException)
        {
            return type.GetProperties(Flags).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
        }
    }

    /// <summary>The value of a (possibly dotted) field path, or null when the path does not resolve.</summary>
    public static object? GetValue(object? item, string? field)
    {
        if (item is null || string.IsNullOrEmpty(field))
        {
            return null;
        }

        object? current = item;
        foreach (var part in field.Split('.'))
        {
            if (current is null)
            {
                return null;
            }
            var prop = FindProperty(current.GetType(), part);
            if (prop is null || !prop.CanRead || prop.GetIndexParameters().Length > 0)
            {
                return null;
            }
            current = prop.GetValue(current);
        }
        return current;
    }

    public static bool HasProperty(object? item, string? field)
        => item is not null && GetProperty(item.GetType(), field) is not null;

    public static bool CanWrite(object? item, string? field)
    {
        if (item is null)
        {
            return false;
        }
        var prop = GetProperty(item.GetType(), field);
        return prop is not null && prop.CanWrite && prop.SetMethod is { IsPublic: true };
    }

    /// <summary>The value as text, through <c>string.Format(CurrentCulture, displayFormat, value)</c> when a format is given.</summary>
    public static string Format(object? value, string? displayFormat)
    {
        if (value is null)
        {
            return string.Empty;
        }
        if (!string.IsNullOrEmpty(displayFormat))
        {
            try
            {
                return string.Format(CultureInfo.CurrentCulture, displayFormat, value);
            }
            catch (FormatException)
            {
            }
        }
        return value is IFormattable formattable
            ? formattable.ToString(null, CultureInfo.CurrentCulture)
            : value.ToString() ?? string.Empty;
    }

    /// <summary>A copy made with the parameterless constructor plus a copy of the public read/write properties.</summary>
    public static T Clone<T>(T item)
    {
        if (item is null)
        {
            return item;
        }

        var type = item.GetType();
        if (type.IsValueType)
        {
            return item; // already copied by value
        }

        object? copy = null;
        if (type.GetConstructor(Type.EmptyTypes) is not null)
        {
            copy = Activator.CreateInstance(type);
            foreach (var prop in type.GetProperties(Flags))
            {
                if (prop.CanRead && prop.CanWrite && prop.SetMethod is { IsPublic: true } && prop.GetIndexParameters().Length == 0)
                {
                    prop.SetValue(copy, prop.GetValue(item));
                }
            }
        }
        else
        {
            var memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance)!;
            copy = memberwise.Invoke(item, null);
        }
        return (T)copy!;
    }

    /// <summary>Orders values like the grid's sort: nulls first, then by IComparable (strings by current culture).</summary>
    public static int Compare(object? a, object? b)
    {
        if (a is null || b is null)
        {
            return a is null ? (b is null ? 0 : -1) : 1;
        }
        if (a is string sa && b is string sb)
        {
            return string.Compare(sa, sb, CultureInfo.CurrentCulture, CompareOptions.None);
        }
        if (a.GetType() != b.GetType())
        {
            var converted = ConvertTo(b, a.GetType());
            if (converted is not null)
            {
                b = converted;
            }
        }
        try
        {
            return Comparer.Default.Compare(a, b);
        }
        catch (ArgumentException)
        {
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }
    }

    public static object? ConvertTo(object? value, Type type)
    {
        if (value is null)
        {
            return null;
        }
        type = Nullable.GetUnderlyingType(type) ?? type;
        if (type.IsInstanceOfType(value))
        {
            return value;
        }
        try
        {
            if (type.IsEnum)
            {
                return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
            }
            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
