// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Public model types stay nullable-oblivious, like the real package, so callers get no nullability warnings.
#nullable disable
using Telerik.DataSource;

namespace Telerik.Blazor.Components;

/// <summary>A snapshot of a grid's state, from <c>GetState()</c>, for <c>SetStateAsync</c> and <c>OnStateInit</c>.</summary>
public class GridState<TItem>
{
    /// <summary>One entry per declared column (command columns included), in declaration order.</summary>
    public ICollection<GridColumnState> ColumnStates { get; set; } = new List<GridColumnState>();

    /// <summary>The live edit copy while editing (the same instance on every call), else null.</summary>
    public TItem EditItem { get; set; }

    /// <summary>The original <c>Data</c> instance being edited (null for a new item).</summary>
    public TItem OriginalEditItem { get; set; }

    /// <summary>The <c>Data</c> instances whose detail row is shown.</summary>
    public ICollection<TItem> ExpandedItems { get; set; } = new List<TItem>();

    /// <summary>
    /// Telerik's GridState also holds paging, grouping, search and selection, which this stub
    /// drops.
    /// </summary>
    public ICollection<SortDescriptor> SortDescriptors { get; set; } = new List<SortDescriptor>();

    public ICollection<IFilterDescriptor> FilterDescriptors { get; set; } = new List<IFilterDescriptor>();
}

public class GridColumnState
{
    /// <summary><c>false</c> hides the column; <c>null</c> leaves it to the column's own <c>Visible</c>.</summary>
    public bool? Visible { get; set; }
}

public class GridStateEventArgs<TItem>
{
    public GridState<TItem> GridState { get; set; } = new();
}
