// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// Export settings, inside the grid's GridExport fragment. Renders nothing; the grid's "ExcelExport" command
/// raises <see cref="OnBeforeExport"/> and downloads a CSV file named after <see cref="FileName"/>.
/// </summary>
public class GridExcelExport : ComponentBase, IDisposable
{
    [CascadingParameter] internal IGridHost? Host { get; set; }

    /// <summary>
    /// Telerik exports an xlsx workbook, where this stub downloads CSV.
    /// </summary>
    [Parameter] public string? FileName { get; set; }
    [Parameter] public EventCallback<GridBeforeExcelExportEventArgs> OnBeforeExport { get; set; }

    protected override void OnInitialized()
    {
        if (Host is not null)
        {
            Host.ExcelExport = this;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }

    void IDisposable.Dispose()
    {
        if (Host is not null && ReferenceEquals(Host.ExcelExport, this))
        {
            Host.ExcelExport = null;
        }
    }
}
