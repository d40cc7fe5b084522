/*
 * Drives a two-step registration flow in a Blazor component: first a list of actions for one
 * subject area, then a form wizard for the action the user picks. After the first render the list
 * is fetched. Clicking an entry fetches that action, replaces the registration model and shows the
 * wizard. On the next render, the action's required-field flags, first date and upload limits are
 * copied into the model once. While the user fills in the form, upload callbacks, the postal-code
 * lookup and the option checkboxes write into the model; a valid submit checks the upload, merges
 * a single-choice option and posts the model.
 */
using Telerik.Blazor;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using Telerik.Blazor.Components.Editor;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1AktionenWebApi;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using System.Net.Http;
using Telerik.Blazor.Services;
using System.Net.Http.Json;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Aktionen
{
    public partial class AktionAuswahlAnmeldung : ComponentBase
    {
        [Inject] IAktionenHttpClient aktionenHttpClient { get; set; }

        [Inject] ITeilnehmerHttpClient teilnehmerHttpClient { get; set; }


        [Inject] ITelerikStringLocalizer L { get; set; }

        [CascadingParameter] public DialogFactory Dialogs { get; set; }

        private string Extensions;

        public List<KeyValuePair<string, string>> Anreden { get; set; } = new List<KeyValuePair<string, string>>();
        string UploadSaveUrl { get; set; } = "";
        
        public InfoTagViewModel InfoTag { get; set; } = new();
        public InfoTagViewModel interessent { get; set; } = new();

        /// <summary>
        /// Upload size limit in bytes; replaced per action in OnAfterRenderAsync.
        /// </summary>
        private int MaxFileSize { get; set; } = 5 * 1024 * 1024; // 5MB
        /// <summary>
        /// Holds extensions with a leading dot, rebuilt from the action on each initialization;
        /// stays empty when the action names none.
        /// </summary>
        private List<string> AllowedFileTypes = new List<string>();
        private List<string> FileExtensions = new List<string>();
        public int FachbereichId { get; set; } = 1;
        int Fachbereich { get; set; }

        public bool ShowList { get; set; } = true;
        private List<AktionTerminViewModel> FachbereichAktionen { get; set; }

        private EventCallback<InfoTagViewModel> OnAnmelden { get; set; }

        /// <summary>
        /// Forwards to whichever InfoTag instance is current, so a postal-code lookup writes into
        /// the model that LoadAktion last created.
        /// </summary>
        private string Ort
        {
            get
            {
                return InfoTag.Ort;
            }
            set
            {
                InfoTag.Ort = value;
            }
        }

        public bool ShowWizard { get; set; } = false;
        private EventCallback<bool> Zurueck { get; set; }

        public bool IsLoading { get; set; } = false;
        public bool IsInitialized { get; set; } = false;
        public bool isSmallDown { get; set; }


        private string FilePath { get; set; }
        public InteressensGebietViewModel AktionsOptionen { get; set; }
        public List<InteressensGebietViewModel> AktionsOptionsListe { get; set; }
        public List<TerminViewModel> TerminListe { get; set; }
        public bool OptionIsSelected { get; set; } = false;
        public int OptionIdCache { get; set; }
        public bool UploadSuccessful { get; set; } = false;
        public string UploadRequiredMessage { get; set; }
        public bool ShowUploadWarningLabel { get; set; }
        public bool Back { get; set; } = false;
        public EventCallback OnInfoChanged { get; set; }
        public int AktionsId { get; set; } 
        public AktionViewModel Aktion { get; set; }
        /// <summary>
        /// Toolbar layout for a Telerik editor: grouped buttons for text style, alignment, links
        /// and table rows, plus single list, table and format tools.
        /// </summary>
        public List<IEditorTool> Tools { get; set; } = new List<IEditorTool>
{
    new EditorButtonGroup (
        new Bold(),
        new Italic(),
        new Underline()
    ),
    new EditorButtonGroup (
        new AlignLeft(),
        new AlignCenter(),
        new AlignRight()
    ),
    new UnorderedList(),
    new EditorButtonGroup (
        new CreateLink(),
        new Unlink(),
        new InsertImage()
    ),
    new InsertTable(),
    new EditorButtonGroup (
        new AddRowBefore(),
        new AddRowAfter(),
        new MergeCells(),
        new SplitCell()
    ),
    new Format(),
    new FontSize(),
    new FontFamily()
};
        public bool IstGebucht { get; set; }

        /// <summary>
        /// Fills the salutation choices, each pair using the same text as value and label; nothing
        /// is awaited, so it completes synchronously.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Anredeliste initialisieren
            Anreden = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("Frau", "Frau"),
                new KeyValuePair<string, string>("Herr", "Herr"),
                new KeyValuePair<string, string>("Divers", "Divers")
            };
        }
        /// <summary>
        /// Runs after every render. The list loads only on the first one; the settings block runs
        /// on any later render once an action is loaded and IsInitialized is false, which
        /// LoadAktion resets, so each newly picked action is applied once.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender) // Nur beim ersten Laden
            {
                await LoadAktionList(FachbereichId);
            }

            // ViewModel initialisieren, sobald Aktion verfügbar ist
            if (!IsInitialized
                && InfoTag != null
                && Aktion != null)
            {
                // A null flag on the action means the field is optional.
                InfoTag.VornameRequired = Aktion.Vorname ?? false;
                InfoTag.NameRequired = Aktion.Name ?? false;
                InfoTag.GeburtstagRequired = Aktion.Geburtstag ?? false;
                InfoTag.TeilnehmernummerRequired = Aktion.Teilnehmernummer ?? false;
                InfoTag.EmailRequired = Aktion.Email ?? false;
                InfoTag.OrtRequired = Aktion.Ort ?? false;
                InfoTag.PLZRequired = Aktion.PLZ ?? false;
                InfoTag.StrasseRequired = Aktion.Strasse ?? false;
                InfoTag.LandRequired = Aktion.Ort ?? false;
                InfoTag.TelefonRequired = Aktion.Telefon ?? false;
                InfoTag.FirmaRequired = Aktion.FirmaPflicht ?? false;
                InfoTag.Aktion = Aktion.IdAktion;
                // Unlike the other flags, a missing upload setting makes the upload mandatory.
                InfoTag.UploadRequired = Aktion.Upload ?? true;
                InfoTag.TermineRequired = Aktion.Termine.Any();
                // Preselects the first date's id, or null when the action has no dates.
                InfoTag.Termin = !Aktion.Termine.Any() ? null : Aktion.Termine[0].Id;
                // MaximumSize is in megabytes; if it is null the product is null and the 5 MB
                // default applies, e.g. 10 gives 10 * 1024 * 1024 = 10485760 bytes.
                MaxFileSize = (Aktion.MaximumSize * 1024 * 1024) ?? 5 * 1024 * 1024;
                AllowedFileTypes.Clear();
                if (Aktion.AllowedExtensions != null)
                {
                    // Example: "pdf, .jpg" splits into "pdf" and " .jpg", which become ".pdf" and
                    // ".jpg" after trimming and adding the dot.
                    FileExtensions = Aktion.AllowedExtensions.Split(',').ToList();//File Ending for allowd files
                    foreach (string element in FileExtensions)
                    {
                        string trimmedFileExtension = element.Trim(); // Remove Space
                        if (!trimmedFileExtension.StartsWith("."))
                            trimmedFileExtension = "." + trimmedFileExtension; // Add dot if necessary
                        AllowedFileTypes.Add(trimmedFileExtension);
                    }
                }
                // Set last so later renders skip this block and don't overwrite what the user
                // entered.
                IsInitialized = true;
            }

        }
        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }
        /// <summary>
        /// The upload endpoint's response text is kept as the stored file name and appended, so
        /// several uploads accumulate; the success flag unlocks submitting in OnValidSubmitHandler.
        /// </summary>
        private async Task OnSuccessHandler(UploadSuccessEventArgs e)
        {
            if (e.Operation == UploadOperationType.Upload)
            {
                FilePath = e.Request.ResponseText;
                InfoTag.TeilnehmerUploads.Add(new AktionUploadViewModel() { filename = FilePath });
                UploadSuccessful = true;

            }
        }
        /// <summary>
        /// Checking adds the id; unchecking rebuilds the list without any copy of that id, so an id
        /// added twice is removed entirely.
        /// </summary>
        private async void OptionBoxValueChangedHandler(int idInt, int? ranking, string interesse, string beschreibung, bool value)
        {
            if (value)
                InfoTag.InteressensGebieteIds.Add(idInt);
            else
                InfoTag.InteressensGebieteIds = InfoTag.InteressensGebieteIds.Where(x => x != idInt).ToList();
        }
        /// <summary>
        /// Looks up the town only for non-empty string input; a failed call or empty answer leaves
        /// the current town unchanged.
        /// </summary>
        private async Task PLZChangedHandler(object input)
        {
            if (input is string && (input as string).Length > 0)
            {
                var ortResponse = await teilnehmerHttpClient.GetOrtByPlz(input as string);
                if (ortResponse.Item1.IsSuccessStatusCode && !string.IsNullOrEmpty(ortResponse.Item2))
                {
                    Ort = ortResponse.Item2;
                }
            }
        }

        /// <summary>
        /// The parameter shadows the field, and the caller passes the field itself. On failure an
        /// alert is shown through the cascaded dialog factory and false is returned, so the wizard
        /// stays open.
        /// </summary>
        public async Task<bool> OnAnmeldenHandler(InfoTagViewModel InfoTag)
        {
             
            var response = await aktionenHttpClient.WriteInfoTagAsync(InfoTag);
            if (!response.IsSuccessStatusCode)
            {
                await this.Dialogs.AlertAsync("Deine Anmeldung konnte nicht gespeichert werden. Bitte versuche es später noch einmal.", "Fehler");
            }
            return response.IsSuccessStatusCode;
        }
        async Task OnValidSubmitHandler()
        {
            // Blocks submission and shows the warning until an upload success event has arrived
            // for the current action.
            if (InfoTag.UploadRequired && !UploadSuccessful)
            {
                ShowUploadWarningLabel = true;
            }
            else
            {
                // With single choice the selected option sits in OptionsId and is added to the
                // same id list that the multi-choice checkboxes fill, so one list carries the
                // choice in both modes.
                if (Aktion?.OptionenMehrfachAuswahl == false)
                {
                    if (InfoTag?.OptionsId is not null)
                    {
                        InfoTag.InteressensGebieteIds.Add(InfoTag.OptionsId);
                    }

                }
                if (await this.OnAnmeldenHandler(this.InfoTag))
                {
                    // Only a saved registration closes the wizard.
                    ShowWizard = false;
                    Back = false;
                }
            }

        }
        /// <summary>
        /// StateHasChanged goes through InvokeAsync before and after the request so the loading
        /// indicator shows while it runs. The request uses the FachbereichId property; on failure
        /// the previous list is kept and loading still ends.
        /// </summary>
        async Task LoadAktionList(int fachbereich)
        {
            IsLoading = true;
            await InvokeAsync(StateHasChanged);

            var AktionResponse = await aktionenHttpClient.GetAktionenOnlineCampusAsync(FachbereichId);

            if (AktionResponse.Item1.IsSuccessStatusCode)
            {
                FachbereichAktionen = AktionResponse.Item2;
                Fachbereich = FachbereichId;
            }
            IsLoading = false;
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Back marks that the user left the wizard; the two re-renders bracket the switch back to
        /// the list.
        /// </summary>
        async Task ZurueckHandler()
        {
            IsLoading = true;
            await InvokeAsync(StateHasChanged);
            Back = true;
            ShowWizard = false;
            ShowList = true;
            IsLoading = false;
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Hides the list before the fetch; LoadAktion then shows the wizard.
        /// </summary>
        async Task OnClickHandler(AktionTerminViewModel aktion)
        {
            AktionsId = aktion.IDAktion;
            ShowList = false;
            await LoadAktion(AktionsId);
        }
        /// <summary>
        /// On a successful non-null result, the model and upload flag are reset and IsInitialized
        /// is cleared so the next render applies this action's settings. The wizard is shown even
        /// when the fetch fails, then still holding the previous action, if any.
        /// </summary>
        async Task LoadAktion(int aktionId)
        {
            var AktionResponse = await aktionenHttpClient.GetAktionenAsync(aktionId);

            if (AktionResponse.Item1.IsSuccessStatusCode)
            {
                if (AktionResponse.Item2 is not null)
                {
                    Aktion = AktionResponse.Item2;
                    InfoTag = new();
                    IsInitialized = false;
                    UploadSuccessful = false;
                }
            }
            ShowWizard = true;
        }

    }
}
