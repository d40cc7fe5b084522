// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// A data column. It renders nothing itself: it registers with the nearest grid (cascaded), in declaration
/// order, and the grid reads its parameters on every render.
/// </summary>
public class GridColumn : ComponentBase, IDisposable
{
    [CascadingParameter] internal IGridHost? Host { get; set; }

    [Parameter] public string? Field { get; set; }
    [Parameter] public string? Title { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? DisplayFormat { get; set; }

    /// <summary><c>false</c> hides the column; <c>null</c> (the default) shows it.</summary>
    [Parameter] public bool? Visible { get; set; }

    [Parameter] public bool Editable { get; set; } = true;
    [Parameter] public ColumnTextAlign? TextAlign { get; set; }
    [Parameter] public bool ShowColumnMenu { get; set; } = true;
    [Parameter] public bool VisibleInColumnChooser { get; set; } = true;
    [Parameter] public int MinResizableWidth { get; set; }
    [Parameter] public GridEditorType? EditorType { get; set; }

    /// <summary>Cell content; the context is the row item.</summary>
    [Parameter] public RenderFragment<object>? Template { get; set; }

    /// <summary>Editor of the edit copy; the context is that copy.</summary>
    [Parameter] public RenderFragment<object>? EditorTemplate { get; set; }

    /// <summary>Footer cell content; the context is the list of shown rows.</summary>
    [Parameter] public RenderFragment<object>? FooterTemplate { get; set; }

    protected override void OnInitialized() => Host?.RegisterColumn(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }

    void IDisposable.Dispose() => Host?.UnregisterColumn(this);
}
