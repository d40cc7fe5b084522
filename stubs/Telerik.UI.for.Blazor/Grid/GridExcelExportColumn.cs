// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Public model types stay nullable-oblivious, like the real package, so callers get no nullability warnings.
#nullable disable
namespace Telerik.Blazor.Components.Grid;

/// <summary>One column of an Excel export; <see cref="Field"/> is read by reflection from each row.</summary>
public class GridExcelExportColumn
{
    public string Title { get; set; }
    public string Field { get; set; }
    public string NumberFormat { get; set; }
}
