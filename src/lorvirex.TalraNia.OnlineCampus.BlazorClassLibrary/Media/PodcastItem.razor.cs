/*
 * Code-behind for a Blazor component that takes a required Source string and an Autoplay flag
 * defaulting to true.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Media;

public partial class PodcastItem
{
    #region Parameter

    [Parameter, EditorRequired]
    public string? Source { get; set; }

    [Parameter]
    public bool Autoplay { get; set; } = true;

    #endregion
}
