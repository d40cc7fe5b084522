/*
 * Code-behind for a Blazor component that shows a seminar unit's workshop details, taking the unit
 * and its Zoom recordings as parameters from the parent. Choosing a detail's recordings stores
 * that detail, resets the recording window to medium size and default state, opens it, and then
 * raises OnShowZoomAufzeichnungen so the parent can react. Opening the meeting is left to the
 * parent through OnOpenMeeting, while webinar and recording links are opened directly through the
 * injected document service.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Services;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.SvgIcons;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit
{
    public partial class AllgemeinesWorkShops: ComponentBase
    {
        [Inject]
        IDocumentService documentService { get; set; }
        [Inject]
        FontAwesomeIconClasses fontawesome { get; set; }
        [Parameter]
        [EditorRequired]
        public SeminarEinheitViewModel SeminarEinheit { get; set; } = new SeminarEinheitViewModel();
        [Parameter]
        public List<DomainLayer.Core.ViewModels.ZoomRecordingFile> ZoomAufzeichnungen { get; set; } = new List<DomainLayer.Core.ViewModels.ZoomRecordingFile>();
        [Parameter]
        public EventCallback<SeminarEinheitViewModel> OnOpenMeeting { get; set; }
        [Parameter]
        public EventCallback<SeminarEinheitDetailViewModel> OnShowZoomAufzeichnungen { get; set; }

        string windowSize { get; set; } = "md";
        [Parameter]
        public bool ShowAufzeichnungen { set; get; }
        [Parameter]
        public bool ShowBemerkungen { set; get; }

        bool isSmallDown { get; set; } = false;

        public SeminarEinheitDetailViewModel? SelectedSeminarEinheitDetail { get; set; } = null;
        WindowState windowState { get; set; }

        bool ShowZoomAufzeichnungWindow { get; set; } = false;
        /// <summary>
        /// The window fields are set before the callback is awaited, so they are already in place
        /// when the parent handles the event.
        /// </summary>
        private async Task ShowZoomAufzeichnungen(SeminarEinheitDetailViewModel seminarEinheitDetail)
        {
            SelectedSeminarEinheitDetail = seminarEinheitDetail;
            windowSize = "md";
            windowState = WindowState.Default;
            ShowZoomAufzeichnungWindow = true;
            await OnShowZoomAufzeichnungen.InvokeAsync(seminarEinheitDetail);
        }

        private async Task OpenMeeting()
        {
            await OnOpenMeeting.InvokeAsync(SeminarEinheit);
        }
        private async Task OnOpenWebinar()
        {
            // The null check covers only the unit itself; the Uri constructor still needs
            // WebinarLink to be an absolute URI string.
            if (SeminarEinheit is not null)
                await documentService.OpenUri(new Uri(SeminarEinheit.WebinarLink), false);
        }
        private async Task OnOpenAufzeichnung(string? path)
        {
            // A null path opens nothing and returns without error.
            if (path is not null)
                await documentService.OpenUri(new Uri(path), false);
        }
    }
}
