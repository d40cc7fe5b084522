/*
 * Shows a module's lecture videos and lets the user play them, listen to them as podcasts or
 * download them. In a web environment it plays them in an in-page window driven by PlayVideo,
 * SelectedVideo, CurrentVirtualFilePath, windowState and windowSize; otherwise it hands them to
 * the document service's external player. Playback events write the current position into
 * SelectedVideo and into the list entry with the same ModulDokumentId. When tracking is enabled
 * they also report the position through DokumentPositionChanged. For students outside the web
 * environment, document-service progress and download events are subscribed in OnInitialized,
 * removed in Dispose, and mirrored into the list.
 */
using Blazored.Video.Support;

using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1DMSWebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Studienmaterial;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;


using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.DataSource;

using lorvirex.TalraNia.DomainLayer.Core.Services;


namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul;

public partial class VideoList : ComponentBase, IDisposable
{
    [CascadingParameter] public DialogFactory Dialogs { get; set; }
    [Inject] private DMSHttpClient dmsClient { get; set; }
    [Inject] private IDocumentService documentService { get; set; }
    [Inject] private FontAwesomeIconClasses fontawesome { get; set; }

    [Parameter, EditorRequired] public List<ModulDokumenteViewModel> OnlineVorlesungen { get; set; }
    [Parameter, EditorRequired] public CampusRolle Rolle { get; set; }
    [Parameter, EditorRequired] public A1SettingsCollection Settings { get; set; }
    [Parameter, EditorRequired] public string DefaultPosterPath { get; set; }
    [Parameter, EditorRequired] public bool TrackingEnabled { get; set; }

    [Parameter] public EventCallback<ModulDokumenteViewModel> DokumentPositionChanged { get; set; }
    [Parameter] public EventCallback<ModulDokumenteViewModel> VideoStarted { get; set; }
    [Parameter] public string BaseUrl { get; set; }
    [Parameter] public int? CountOnlineVorlesungen { get; set; }

    public bool PlayVideo { get; set; }
    public ModulDokumenteViewModel SelectedVideo { get; set; }
    public string CurrentVirtualFilePath { get; set; }

    public WindowState windowState { get; set; }
    public string windowSize { get; set; } = "md";

    bool isSmall { get; set; }
    bool isWeb => documentService.IsWebEnvironment();

    /// <summary>
    /// Position sent with the last DokumentPositionChanged call; VideoStateChanged compares against
    /// it so that it reports only after more than 10 seconds of further progress.
    /// </summary>
    private TimeSpan? lastWrittenDokumentPosition { get; set; }

    protected override void OnInitialized()
    {
        // Subscriptions happen only in this case, but Dispose removes them in every case; removing
        // a handler that was never added has no effect on a C# event.
        if (!documentService.IsWebEnvironment() && Rolle == CampusRolle.Student)
        {
            documentService.VideoProgressChanged += OnVideoProgressChanged;
            documentService.MaterialDownloaded += OnVideoDownloaded;
        }

        base.OnInitialized();
    }

    protected override async Task OnParametersSetAsync()
    {
        // Runs on every parameter update and marks each entry whose MP4 file name is among the
        // local downloads; entries are only ever set to true here, never reset.
        if (OnlineVorlesungen is not null && !isWeb)
        {
            var downloads = await documentService.GetDownloads();

            OnlineVorlesungen
                .Where(o => o.FileNameFromVirtualFilePathMP4 is not null && downloads.Contains(o.FileNameFromVirtualFilePathMP4))
                .ToList()
                .ForEach(o => o.Downloaded = true);
        }
    }

    void IDisposable.Dispose()
    {
        documentService.VideoProgressChanged -= OnVideoProgressChanged;
        documentService.MaterialDownloaded -= OnVideoDownloaded;
    }

    /// <summary>
    /// Outside the web the external player takes over; in the web the in-page window state is set
    /// instead. For non-Lernblitz items, Path.Combine with one argument returns that path
    /// unchanged, turning null into "". Vertical Lernblitz items open maximized.
    /// </summary>
    async private Task ShowVideo(ModulDokumenteViewModel modulDok)
    {
        if (!documentService.IsWebEnvironment())
        {
            await documentService.ShowVideoExtern(modulDok, false);
        }
        else
        {
            await Task.Run(() =>
            {
                CurrentVirtualFilePath = modulDok.Lernblitz == true ? modulDok.VirtualFilePathMP4 : Path.Combine(modulDok.VirtualFilePathMP4 ?? "");

                SelectedVideo = modulDok;
                windowSize = "md";
                windowState = modulDok.LernBlitzTyp == LernblitzTyp.Vertikal ? WindowState.Maximized : WindowState.Default;
                PlayVideo = true;
            });
        }

        // VideoStarted is raised in both branches when tracking is on.
        if (TrackingEnabled) await VideoStarted.InvokeAsync(modulDok);
    }

    /// <summary>
    /// Async void event handler; the event may arrive off the render thread, so StateHasChanged is
    /// marshalled through InvokeAsync. Items without a matching ModulDokumentId in the list are
    /// ignored.
    /// </summary>
    async private void OnVideoProgressChanged(object sender, VideoProgressChangedEventArgs args)
    {
        if (args.Item is ModulDokumenteViewModel modulDokument)
        {
            var modul = OnlineVorlesungen?.Find(md => md.ModulDokumentId == modulDokument.ModulDokumentId);
            if (modul is not null)
            {
                modul.DokumentPosition = modulDokument.DokumentPosition;
                await InvokeAsync(StateHasChanged);
            }
        }
    }

    async private Task DownloadVideo(ModulDokumenteViewModel modulDok)
    {
        // A second click while a download is running does nothing.
        if (!modulDok.IsDownloading)
        {
            if (!documentService.IsWebEnvironment() && Dialogs is not null)
            {
                // Already downloaded videos are opened through DownloadVideoExtern without asking;
                // otherwise the user must confirm the size first.
                if (modulDok.Downloaded)
                {
                    await documentService.DownloadVideoExtern(modulDok);
                }
                else if (await Dialogs.ConfirmAsync(
                    $"Möchstest Du wirklich den Download [{modulDok.DateigroeßeMP4InMB}] starten? ",
                    "Downloaden?", "Download", "Abbrechen"))
                {
                    modulDok.IsDownloading = true;

                    // The list entry may be a different instance from modulDok, so its flag is set
                    // too so that the list shows the running download.
                    var modul = OnlineVorlesungen?.Find(md => md.ModulDokumentId == modulDok.ModulDokumentId);
                    if (modul is not null)
                    {
                        modul.IsDownloading = true;
                        await InvokeAsync(StateHasChanged);
                    }

                    await documentService.DownloadVideoExtern(modulDok);
                }
            }

            // Reached whenever no download was running, including when the dialog is declined or
            // in the web environment.
            if (TrackingEnabled) await VideoStarted.InvokeAsync(modulDok);
        }
    }

    /// <summary>
    /// Copies both download flags from the finished item onto the matching list entry.
    /// </summary>
    async private void OnVideoDownloaded(object sender, MaterialDownloadedEventArgs args)
    {
        if (args.Item is ModulDokumenteViewModel modulDokument)
        {
            var origModul = OnlineVorlesungen?.Find(md => md.ModulDokumentId == modulDokument.ModulDokumentId);
            if (origModul is not null)
            {
                origModul.Downloaded = modulDokument.Downloaded;
                origModul.IsDownloading = modulDokument.IsDownloading;
                await InvokeAsync(StateHasChanged);
            }
        }
    }

    async private Task HearPodcast(ModulDokumenteViewModel modulDok)
    {
        // Changes the type on the passed item itself before handing it over.
        modulDok.DokumentenTyp = DokumentenTyp.MP3;

        // The in-page window is used only when the external player returns false; windowState is
        // not set here and keeps its previous value.
        if (!await documentService.ShowVideoExtern(modulDok, true))
        {
            await Task.Run(() =>
            {
                CurrentVirtualFilePath = modulDok.Lernblitz ==
                                         true
                                         ? modulDok.VirtualFilePathMP3
                                         : modulDok.VirtualFilePathMP3 ?? "";

                SelectedVideo = modulDok;
                windowSize = "sm";
                PlayVideo = true;
            });
        }
    }

    /// <summary>
    /// Keeps PlayVideo in step when the window is closed by the user.
    /// </summary>
    void VisibleChangedHandler(bool currVisible)
    {
        PlayVideo = currVisible;
    }


    /// <summary>
    /// Unlike VideoStateChanged, this stores the time even if it moves backwards, and it reports at
    /// once when tracking, resetting the throttle baseline.
    /// </summary>
    async private Task OnPlayHandler(VideoState state)
    {
        if (SelectedVideo is not null)
        {
            SelectedVideo.DokumentPosition = TimeSpan.FromSeconds(state.CurrentTime);
            var modul = OnlineVorlesungen?.Find(md => md.ModulDokumentId == SelectedVideo.ModulDokumentId);
            if (modul is not null)
            {
                modul.DokumentPosition = SelectedVideo.DokumentPosition;
            }

            if (TrackingEnabled)
            {
                await DokumentPositionChanged.InvokeAsync(SelectedVideo);
                lastWrittenDokumentPosition = SelectedVideo.DokumentPosition;
            }
        }
    }

    async private Task VideoStateChanged(VideoState state)
    {
        if (SelectedVideo is not null)
        {
            // The stored position only advances: with 30 s stored, an update at 25 s is ignored
            // and one at 45 s stores 45 s.
            if (SelectedVideo.DokumentPosition is null || state.CurrentTime > SelectedVideo.DokumentPosition.Value.TotalSeconds)
            {
                SelectedVideo.DokumentPosition = TimeSpan.FromSeconds(state.CurrentTime);
                var modul = OnlineVorlesungen?.Find(md => md.ModulDokumentId == SelectedVideo.ModulDokumentId);
                if (modul is not null)
                {
                    modul.DokumentPosition = SelectedVideo.DokumentPosition;
                }

                if (TrackingEnabled)
                {
                    // With 30 s last written, 40 s is not reported (40 > 40 is false), but 40.5 s
                    // is.
                    if (lastWrittenDokumentPosition is null || state.CurrentTime > lastWrittenDokumentPosition.Value.TotalSeconds + 10)
                    {
                        await DokumentPositionChanged.InvokeAsync(SelectedVideo);
                        lastWrittenDokumentPosition = SelectedVideo.DokumentPosition;
                    }
                }
            }
        }
    }
}
