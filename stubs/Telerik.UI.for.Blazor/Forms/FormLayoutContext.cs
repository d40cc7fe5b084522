// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
namespace Telerik.Blazor.Components;

/// <summary>What a form or form group tells its items: its column count and whether items show inline messages.</summary>
internal sealed class FormLayoutContext
{
    public FormLayoutContext(int columns, FormValidationMessageType messageType)
    {
        Columns = columns < 1 ? 1 : columns;
        MessageType = messageType;
    }

    public int Columns { get; }

    public FormValidationMessageType MessageType { get; }

    internal static string GridStyle(int columns, string? columnSpacing) =>
        $"display: grid; grid-template-columns: repeat({(columns < 1 ? 1 : columns)}, minmax(0, 1fr));" +
        (string.IsNullOrWhiteSpace(columnSpacing) ? string.Empty : $" column-gap: {columnSpacing};");
}
