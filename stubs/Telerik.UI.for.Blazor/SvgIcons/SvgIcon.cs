// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Callers only pass these values on as `object Icon`; a button renders <span class="k-icon k-svg-icon k-svg-i-{Name}">.
namespace Telerik.SvgIcons;

public sealed class SvgIcon
{
    private SvgIcon(string name) => Name = name;

    /// <summary>Kebab-case icon name, e.g. "file-excel".</summary>
    public string Name { get; }

    public static SvgIcon Plus { get; } = new("plus");
    public static SvgIcon Trash { get; } = new("trash");
    public static SvgIcon Download { get; } = new("download");
    public static SvgIcon FileExcel { get; } = new("file-excel");
    public static SvgIcon Save { get; } = new("save");
    public static SvgIcon X { get; } = new("x");
    public static SvgIcon XCircle { get; } = new("x-circle");

    public override string ToString() => Name;
}
