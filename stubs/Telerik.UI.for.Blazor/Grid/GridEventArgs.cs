// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Public model types stay nullable-oblivious, like the real package, so callers get no nullability warnings.
#nullable disable
using Telerik.Blazor.Components.Grid;

namespace Telerik.Blazor.Components;

/// <summary>Arguments of OnAdd, OnCreate, OnUpdate, OnDelete, OnCommand and GridCommandButton.OnClick.</summary>
public class GridCommandEventArgs
{
    /// <summary>The item concerned: the edit copy (OnUpdate), the new item (OnAdd, OnCreate), the original (OnDelete).</summary>
    public object Item { get; set; }

    /// <summary>Set by a handler to skip what would follow (the built-in command, closing the popup).</summary>
    public bool IsCancelled { get; set; }
}

public class GridRowClickEventArgs
{
    /// <summary>The original <c>Data</c> instance of the clicked row.</summary>
    public object Item { get; set; }
}

public class GridRowRenderEventArgs
{
    public object Item { get; set; }

    /// <summary>CSS classes a handler sets for the row's &lt;tr&gt;.</summary>
    public string Class { get; set; }
}

public class GridBeforeExcelExportEventArgs
{
    /// <summary>The exported columns, in order; handlers may change, insert and append.</summary>
    public List<GridExcelExportColumn> Columns { get; set; } = new();

    public bool IsCancelled { get; set; }
}
