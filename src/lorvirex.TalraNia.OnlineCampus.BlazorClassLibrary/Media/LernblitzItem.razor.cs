/*
 * Code-behind for a Blazor component whose only input is an optional Source string set by the
 * parent.
 */
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Media;

public partial class LernblitzItem
{
    #region Parameter

    [Parameter]
    public string? Source { get; set; }

    #endregion
}
