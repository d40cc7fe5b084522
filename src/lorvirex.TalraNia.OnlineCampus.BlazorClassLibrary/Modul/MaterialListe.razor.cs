/*
 * Lists module materials and opens them: media goes into a window, PDF files into an in-page
 * viewer, other files are downloaded through JavaScript, and outside a web environment the
 * document service handles the file. On initialisation it can pass every item to the parent's
 * GetDokumentDetails callback and clears IsLoading once all calls have finished. When a clicked
 * document has no bytes, the same callback is invoked again, so the viewer or download only
 * happens if PdfBytes is set on that same object afterwards. Closing the viewer clears the
 * selected document and its bytes.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.Services;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Studienmaterial;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul
{
    public partial class MaterialListe
    {
        [Parameter, EditorRequired]
        public List<ModulDokumenteViewModel> ModulMaterial { get; set; } = new();
        [Parameter]
        public bool IsLoading { get; set; } = true;
        [Parameter]
        public bool CalculateInfosForDownload { get; set; } = true;
        [Parameter]
        public bool UseSearchBox { get; set; } = true;
        [Parameter]
        public EventCallback<ModulDokumenteViewModel> GetDokumentDetails { get; set; }
        [Parameter]
        public bool trackingEnabled { get; set; } = false;
        [Parameter]
        public bool ShowFreigabeDatum { get; set; } = false;
        [Parameter]
        public string BaseUrl { get; set; } = string.Empty;
 
        public bool WindowVisible { get; set; } = false;
        public ModulDokumenteViewModel selectedVideo { get; set; } = null!;
        private bool showPdfViewer { get; set; } = false;
        private bool isLoadingHeft { get; set; } = true;
        public ModulDokumenteViewModel selectedDocument { get; set; } = null!;
        private byte[]? fileData { get; set; } = null!;
        private bool isSmallDown { get; set; } = false;
        private WindowState windowState { get; set; } = WindowState.Maximized;

        [Inject] IJSRuntime JS { get; set; } = default!;
        [Inject] IDocumentService documentService { get; set; } = default!;
        [Inject] FontAwesomeIconClasses fontawesome { get; set; } = default!;

        protected override async Task OnInitializedAsync()
        {
            if (CalculateInfosForDownload)
            {
                IsLoading = true;
                // All callbacks are started before any is awaited, so they run concurrently; with
                // an empty list WhenAll completes at once and IsLoading turns false immediately.
                var tasks = new List<Task>();
                ModulMaterial.ForEach((item) =>
                {
                    tasks.Add(OnGetDokumentDetails(item));
                });

                await Task.WhenAll(tasks);
                IsLoading = false;
            }
            else
            {
                IsLoading = false;
            }
        }
        public async Task OnGetDokumentDetails(ModulDokumenteViewModel material)
        {
            await GetDokumentDetails.InvokeAsync(material);
        }

        private async Task ShowMedia(ModulDokumenteViewModel modulDok)
        {
            await Task.Run(() =>
            {
                selectedVideo = modulDok;
                // HTML learning items open maximised; every other type opens at the default window
                // size.
                windowState = modulDok.LernBlitzTyp == LernblitzTyp.Html ? WindowState.Maximized : WindowState.Default;
                WindowVisible = true;
            });
        }
        private async Task OnClickDokument(ModulDokumenteViewModel dokument)
        {
            // LoadPdfBytes is set on the item before it is handed to the parent callback; if
            // PdfBytes is still null afterwards, the else branch passes the document to
            // LoadDokumentExtern.
            if (dokument.PdfBytes is null)
            {
                dokument.LoadPdfBytes = true;
                await GetDokumentDetails.InvokeAsync(dokument);
            }

            if (documentService.IsWebEnvironment() && dokument.PdfBytes != null)
            {
                selectedDocument = dokument;
                // Only names ending in ".pdf", ignoring case (for example "Skript.PDF"), go to the
                // viewer; a null Dateiname counts as not a PDF and takes the download path.
                if (dokument.Dateiname?.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ?? false)
                {
                    await Task.Run(() =>
                    {
                        isLoadingHeft = true;
                        showPdfViewer = true;
                    });
                    // The viewer is rendered in its loading state first, and only then receives
                    // the bytes in fileData.
                    await InvokeAsync(StateHasChanged);
                    fileData = dokument.PdfBytes;
                }
                else
                {

                    var stream = new MemoryStream(dokument.PdfBytes);
                    // With leaveOpen false, disposing the reference at the end of this block also
                    // disposes the MemoryStream.
                    using var streamRef = new DotNetStreamReference(stream: stream, leaveOpen: false);
                    await JS.InvokeVoidAsync("downloadFileFromStream", dokument.Dateiname, streamRef);
                }
                // Reached after both the viewer and the download path, so the loading flag is
                // cleared and the component re-renders either way.
                isLoadingHeft = false;
                await InvokeAsync(StateHasChanged);
            }
            else
            {
                await documentService.LoadDokumentExtern(dokument);
            }
        }
        private async Task PdfViewerVisibleChanged(bool visible)
        {
            await Task.Run(() =>
            {
                showPdfViewer = visible;
                if (!visible)
                {
                    // Clearing these on close drops the held bytes; the next click on a document
                    // sets them again.
                    selectedDocument = null;
                    fileData = null;
                }
            });
        }
        public async Task OnDownload(PdfViewerDownloadEventArgs args)
        {
            // The file downloaded from the viewer is named after the document title, or gets an
            // empty name when no document is selected or it has no title.
            args.FileName = selectedDocument?.Titel ?? "";
        }
    }
}
