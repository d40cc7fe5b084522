/*
 * Lists a module's teaching units and lets the user open each unit's PDF, either through the
 * document service or, if that fails, in an in-page viewer. Loading details for each unit and
 * showing the rating control are handed to the parent through callbacks. On initialization the
 * component requests details for every unit at once and waits for all of them. Outside the web
 * environment, it marks units whose file name is in the service's download list on each parameter
 * set, and it also marks a unit when the service raises MaterialDownloaded. selectedDocument,
 * fileData and showPdfViewer together hold the viewer state: they are set when a document opens in
 * the viewer and cleared when the viewer closes.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Services;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.Models.Core.Settings;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul
{
    public partial class LehreinheitListe : ComponentBase, IDisposable
    {
        [Inject] private IDocumentService documentService { get; set; }
        [Inject] private FontAwesomeIconClasses fontawesome { get; set; }

        /// <summary>
        /// Aktuelle CampusRolle 
        /// </summary>
        [Parameter, EditorRequired]
        public CampusRolle CampusRolle { get; set; }

        /// <summary>
        /// Unterschiedliche Settings 
        /// </summary>
        [Parameter, EditorRequired]
        public A1SettingsCollection Settings { get; set; }

        /// <summary>
        /// Modul mit Lehreinheiten
        /// </summary>
        [Parameter]
        public List<StudiumLhModulViewModel> ModulLehreinheiten { get; set; }

        /// <summary>
        /// Callback für Laden der Dokumenten Details eines Teilnehmerstudienmaterials
        /// </summary>
        [Parameter, EditorRequired]
        public EventCallback<StudiumLhModulViewModel> GetDokumentDetails { get; set; }

        /// <summary>
        /// Url für Dokumentenabruf in Web-Applikation
        /// </summary>
        [Parameter]
        public String BaseUrl { get; set; }

        /// <summary>
        /// Callback für Anzeige der Lehrheft-Bewertung
        /// </summary>
        [Parameter]
        public EventCallback<StudiumLhModulViewModel> ShowRatingControl { get; set; }

        /// <summary>
        /// Callback für Anzeige des Verlaufs eines Studienmaterials
        /// </summary>
        [Parameter]
        public EventCallback<StudiumLhModulViewModel> OnStudienmaterialClicked { get; set; }

        /// <summary>
        /// Referenz auf den Grid der Lehreinheiten
        /// </summary>
        private TelerikGrid<StudiumLhModulViewModel> Grid { get; set; }
        [CascadingParameter]
        public required DialogFactory Dialogs { get; set; }

        /// <summary>
        /// Gibt an, ob der Suchbox angezeigt wird
        /// </summary>
        [Parameter]
        public bool UseSearchBox { get; set; } = true;

        /// <summary>
        /// Gibt an, ob die Lehreinheiten geladen werden
        /// </summary>
        public bool isLoading { get; set; } = true;
        private bool isLoadingHeft { get; set; } = false;
        private StudiumLhModulViewModel selectedDocument { get; set; }
        private bool isSmallDown { get; set; }
        private byte[] fileData { get; set; }
        private bool showPdfViewer { get; set; }
        private bool showEvaluation { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            // In the web environment the download lookup is skipped. Downloaded flags are only
            // ever set here, never cleared, so a unit stays marked across later parameter sets.
            if (ModulLehreinheiten != null && !documentService.IsWebEnvironment())
            {
                var downloads = await documentService.GetDownloads();
                // Units with a null file name are excluded before Contains. Example: downloads
                // ["a.pdf"] with units named "a.pdf" and null flags only the first unit.
                ModulLehreinheiten.Where(o => o.Dateiname != null && downloads.Contains(o.Dateiname)).ToList().ForEach(o => o.Downloaded = true);
            }
        }

        protected override void OnInitialized()
        {
            if (!documentService.IsWebEnvironment())
            {
                // The handler is attached only outside the web environment, while Dispose removes
                // it without checking the environment.
                documentService.MaterialDownloaded += OnDokumentDownloaded;
            }
            base.OnInitialized();
        }
        void IDisposable.Dispose()
        {
            documentService.MaterialDownloaded -= OnDokumentDownloaded;
        }

        /// <summary>
        /// Lädt die Dokumenten-Details aller Lehreinheiten
        /// </summary>

        protected override async Task OnInitializedAsync()
        {
            isLoading = true;
            if (ModulLehreinheiten != null)
            {
                var tasks = new List<Task>();
                // Every callback is started before any is awaited, so the parent's detail loading
                // for all units can overlap.
                ModulLehreinheiten.ForEach(item => tasks.Add(OnGetDokumentDetails(item)));
                await Task.WhenAll(tasks);
            }            
            // Evaluation is enabled only when the setting is on and the role is Admin. A null
            // Settings counts as off, and showEvaluation then keeps its default false.
            if (Settings?.UseStudienheftEvaluierung ?? false)
            {
                showEvaluation = CampusRolle == CampusRolle.Admin;
            }
            isLoading = false;
        }
        private async Task StudienmaterialClicked(StudiumLhModulViewModel teilnehmerStudienmaterial)
        {
            await OnStudienmaterialClicked.InvokeAsync(teilnehmerStudienmaterial);
        }

        /// <summary>
        /// Retrieves details about given teilnehmer studienmaterial item
        /// </summary>
        public async Task OnGetDokumentDetails(StudiumLhModulViewModel lh)
        {
            await GetDokumentDetails.InvokeAsync(lh);
        }

        public void OnDownload(PdfViewerDownloadEventArgs args)
        {
            // Example: Name "Statistik" and Druckvorstufe "3" give "Statistik_3". With nothing
            // selected, both parts are null and the name is just "_".
            args.FileName = selectedDocument?.Name + "_" + selectedDocument?.Druckvorstufe;
        }

        public async Task OnError(PdfViewerErrorEventArgs args)
        {
            // The viewer's own error message is appended to the fixed text and shown through the
            // cascaded DialogFactory.
            await Dialogs.AlertAsync("Die Datei kann nicht geöffnet werden. " + args.Message, "Information");
        }

        private async Task OnClickDokument(StudiumLhModulViewModel studiumLhModulView)
        {
            isLoadingHeft = true;
            // The re-render is forced before the external load is awaited, so the loading state is
            // visible during it.
            await InvokeAsync(StateHasChanged);
            var success = await documentService.LoadStudiumLhModulDokExtern(studiumLhModulView);
            // A false result means the service did not open the document, so the method falls back
            // to the in-page viewer. The PDF bytes are requested from the parent, with
            // LoadPdfBytes set, only when they are not already present.
            if (!success)
            {
                if (studiumLhModulView.PdfBytes == null)
                {
                    studiumLhModulView.LoadPdfBytes = true;
                    await GetDokumentDetails.InvokeAsync(studiumLhModulView);
                }
                selectedDocument = studiumLhModulView;
                showPdfViewer = true;
                // The viewer is shown and rendered before fileData receives the bytes.
                await InvokeAsync(StateHasChanged);
                fileData = studiumLhModulView.PdfBytes;                
            }
            isLoadingHeft = false;
        }

        private async Task PdfViewerVisibleChanged(bool visible)
        {
            // When visible is false, the selection and the bytes are released together with hiding
            // the viewer.
            await Task.Run(() =>
            {
                showPdfViewer = visible;
                if (!visible)
                {
                    selectedDocument = null;
                    fileData = null;                
                }
            });                 
        }

        private async Task ShowRatingWindow(StudiumLhModulViewModel material)
        {
            await ShowRatingControl.InvokeAsync(material);
        }

        private async void OnDokumentDownloaded(object sender, MaterialDownloadedEventArgs args)
        {
            if (args.Item is StudiumLhModulViewModel dokument)
            {
                // Units are matched by ModulLehreinheitTemplateID, and Find marks only the first
                // matching unit. A null list or no match leaves everything unchanged.
                var model = ModulLehreinheiten?.Find(md => md.ModulLehreinheitTemplateID == dokument.ModulLehreinheitTemplateID);
                if (model != null)
                {
                    model.Downloaded = true;
                    // InvokeAsync runs the re-render on the component's dispatcher, whatever
                    // thread raised the event.
                    await InvokeAsync(StateHasChanged);
                }
            }

        }
    }
}
