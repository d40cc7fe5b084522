// Stand-in for Telerik UI for Blazor (Telerik.DataSource), written from the library's callers.
// Public model types stay nullable-oblivious, like the real package, so callers get no nullability warnings.
#nullable disable
namespace Telerik.DataSource;

public class SortDescriptor
{
    public string Member { get; set; }
    public ListSortDirection SortDirection { get; set; }
}

public enum ListSortDirection
{
    Ascending,
    Descending,
}
