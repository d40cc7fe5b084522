// Stand-in for Telerik UI for Blazor, written from the library's callers.
// These components sit in the grid's GridSettings fragment, render nothing and register with the nearest grid.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>Whether the popup form validates with DataAnnotations before OnCreate/OnUpdate (default: yes).</summary>
public class GridValidationSettings : ComponentBase, IDisposable
{
    [CascadingParameter] internal IGridHost? Host { get; set; }

    [Parameter] public bool Enabled { get; set; } = true;

    protected override void OnInitialized()
    {
        if (Host is not null)
        {
            Host.ValidationSettings = this;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }

    void IDisposable.Dispose()
    {
        if (Host is not null && ReferenceEquals(Host.ValidationSettings, this))
        {
            Host.ValidationSettings = null;
        }
    }
}

/// <summary>Size of the popup edit window.</summary>
public class GridPopupEditSettings : ComponentBase, IDisposable
{
    [CascadingParameter] internal IGridHost? Host { get; set; }

    [Parameter] public string? Width { get; set; }
    /// <summary>
    /// Only widths are taken; Telerik's popup edit settings also set the window's height and title.
    /// </summary>
    [Parameter] public string? MinWidth { get; set; }

    protected override void OnInitialized()
    {
        if (Host is not null)
        {
            Host.PopupEditSettings = this;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }

    void IDisposable.Dispose()
    {
        if (Host is not null && ReferenceEquals(Host.PopupEditSettings, this))
        {
            Host.PopupEditSettings = null;
        }
    }
}

/// <summary>Layout of the popup edit form: a CSS grid of <see cref="Columns"/> columns.</summary>
public class GridPopupEditFormSettings : ComponentBase, IDisposable
{
    [CascadingParameter] internal IGridHost? Host { get; set; }

    [Parameter] public int Columns { get; set; }
    [Parameter] public string? ColumnSpacing { get; set; }

    protected override void OnInitialized()
    {
        if (Host is not null)
        {
            Host.PopupEditFormSettings = this;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }

    void IDisposable.Dispose()
    {
        if (Host is not null && ReferenceEquals(Host.PopupEditFormSettings, this))
        {
            Host.PopupEditFormSettings = null;
        }
    }
}
