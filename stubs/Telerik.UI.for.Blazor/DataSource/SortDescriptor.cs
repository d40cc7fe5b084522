// Stand-in for Telerik UI for Blazor (Telerik.DataSource), written from the library's callers
// (see /work/shared/gaps/telerik.md §2.7), not from the maker's code or docs.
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
