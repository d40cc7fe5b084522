// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// A column of command buttons. It registers with the nearest grid like <see cref="GridColumn"/>; the grid
/// renders <see cref="ChildContent"/> in each row's cell, where the buttons find their row.
/// </summary>
public class GridCommandColumn : ComponentBase, IDisposable
{
    [CascadingParameter] internal IGridHost? Host { get; set; }

    [Parameter] public string? Width { get; set; }
    [Parameter] public bool ShowColumnMenu { get; set; } = true;

    /// <summary>The buttons of one row; the context is the row item.</summary>
    [Parameter] public RenderFragment<object>? ChildContent { get; set; }

    protected override void OnInitialized() => Host?.RegisterColumn(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }

    void IDisposable.Dispose() => Host?.UnregisterColumn(this);
}
