/*
 * Code-behind for one media library entry: it takes a study-material item and poster from the
 * parent, and both the video and podcast handlers turn on the same PlayVideo flag.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Studienmaterial;
using lorvirex.TalraNia.Models.Core.Enums;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Media;

public partial class MediaThekItem
{
    #region Parameter

    [Parameter, EditorRequired]
    public StudienMaterialViewModel? Studienmaterial { get; set; }

    [Parameter, EditorRequired]
    public string? Poster { get; set; }

    /// <summary>
    /// Not a parameter, so the parent cannot set it; it starts false.
    /// </summary>
    public bool PlayVideo { get; set; } = false;

    /// <summary>
    /// Used when the parent passes no height.
    /// </summary>
    [Parameter]
    public string? PdfViewerHeight { get; set; } = "100%";

    [Inject]
    FontAwesomeIconClasses fontawesome { get; set; }

    #endregion

    private bool isSmallDown { get; set; } = false;

    private async Task ShowVideo(StudienMaterialViewModel modulDok)
    {
        await Task.Run(() => PlayVideo = true);
    }

    private async Task HearPodcast(StudienMaterialViewModel modulDok)
    {
        // Same body as ShowVideo, so a podcast also sets PlayVideo rather than a separate flag.
        await Task.Run(() => PlayVideo = true);
    }
}
