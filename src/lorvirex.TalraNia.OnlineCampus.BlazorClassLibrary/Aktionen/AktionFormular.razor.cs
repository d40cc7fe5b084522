/*
 * Backs a Blazor registration form for an action and fills the InfoTag model that the form edits
 * and finally submits. On the first parameter pass it copies the action's required-field flags,
 * first appointment, upload size limit and allowed file extensions into that model and into the
 * upload settings. Upload success events add the returned file names to the model, and option
 * checkboxes add or remove interest ids. A valid submit passes the model to the parent through
 * OnAnmelden unless a required upload is still missing, and the back button notifies the parent
 * through Zurueck; both paths hide the wizard.
 */
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.Blazor.Services;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Aktionen;
public partial class AktionFormular : ComponentBase
{
    #region Inject Services
    [Inject] TeilnehmerHttpClient httpClient { get; set; }

    [Inject] ITelerikStringLocalizer L { get; set; }

    #endregion
    #region Parameters

    [Parameter, EditorRequired]
    public AktionViewModel Aktion { get; set; }

    [Parameter, EditorRequired]
    public int Fachbereich { get; set; }

    [Parameter]
    [EditorRequired]
    public string UploadSaveUrl { get; set; } = "";
    [Parameter]
    public EventCallback<InfoTagViewModel> OnAnmelden { get; set; }
    [Parameter]
    public EventCallback<string> OnPLZChanged { get; set; }

    [Parameter]
    public bool ShowWizard { get; set; } = true;
    /// <summary>
    /// Reads and writes InfoTag.Ort directly, so a place passed in by the parent ends up in the
    /// model that is later submitted.
    /// </summary>
    [Parameter]
    public string Ort { get => InfoTag.Ort; set { InfoTag.Ort = value; } }
    [Parameter]
    public EventCallback<bool> Zurueck { get; set; }
    #endregion

    #region Properties
    public InfoTagViewModel InfoTag { get; set; } = new InfoTagViewModel();
    public InfoTagViewModel interessent { get; set; } = new InfoTagViewModel();
    public bool IsLoading { get; set; } = false;
    public bool IsInitialized { get; set; } = false;
    public bool isSmallDown { get; set; } = false;
    string FilePath { get; set; }

    #endregion


    #region LifeCycle Methodes
    protected override async Task OnInitializedAsync()
    {
        // Each salutation uses the same text as key and display value.
        Anreden = new List<KeyValuePair<string, string>>();
        Anreden.Add(new KeyValuePair<string, string>("Frau", "Frau"));
        Anreden.Add(new KeyValuePair<string, string>("Herr", "Herr"));
        Anreden.Add(new KeyValuePair<string, string>("Divers", "Divers"));
        base.OnInitialized();
    }
    protected override Task OnParametersSetAsync()
    {
        // IsInitialized makes this copy run once, so later parameter updates from the parent
        // neither overwrite the model nor append the extensions to AllowedFileTypes a second time.
        if (!IsInitialized && InfoTag != null && Aktion != null)
        {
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
            InfoTag.UploadRequired = Aktion.Upload ?? true;
            InfoTag.TermineRequired = Aktion.Termine.Any();
            // Preselects the first appointment's id, or leaves Termin null when the action has no
            // appointments.
            InfoTag.Termin = (!Aktion.Termine.Any() ? null : Aktion.Termine[0].Id);
            // MaximumSize is scaled by 1024 twice, so a value of 10 gives 10485760; when
            // MaximumSize is null the product is null and the default 5242880 is used.
            MaxFileSize = ((Aktion.MaximumSize * 1024) * 1024) ?? 5242880;
            if (Aktion.AllowedExtensions != null)
            {
                // A value such as "pdf, .docx" is split on commas, and each part is trimmed and
                // given a leading dot, which adds ".pdf" and ".docx" to AllowedFileTypes;
                // FileExtensions keeps the untrimmed parts.
                FileExtensions = Aktion.AllowedExtensions.Split(',').ToList();
                foreach (var FileExtension in FileExtensions)
                {
                    string trimmedFileExtension = FileExtension.Trim();
                    if (!trimmedFileExtension.StartsWith("."))
                    {
                        trimmedFileExtension = "." + trimmedFileExtension;
                    }
                    AllowedFileTypes.Add(trimmedFileExtension);
                }
            }
            IsInitialized = true;
        }




        return base.OnParametersSetAsync();
    }
    #endregion


    #region Methodes
    /// <summary>
    /// Marks the form as left by going back, hides the wizard and hands that false flag to the
    /// parent.
    /// </summary>
    async Task ZurueckHandler()
    {
        Back = true;
        ShowWizard = false;
        await Zurueck.InvokeAsync(ShowWizard);
    }

    #region Options
    public InteressensGebietViewModel AktionsOptionen { get; set; }
    public List<InteressensGebietViewModel> AktionsOptionsListe { get; set; }
    public List<TerminViewModel> TerminListe { get; set; }
    public bool OptionIsSelected { get; set; }
    public int OptionIdCache { get; set; }
    #endregion

    #region Upload
    public bool UploadSuccessful { get; set; }
    public string UploadRequiredMessage { get; set; }
    private int MaxFileSize { get; set; } = 5242880;
    public bool ShowUploadWarningLabel { get; set; }
    private List<string> AllowedFileTypes = new();
    private List<string> FileExtensions = new();
    #endregion
    public bool Back { get; set;}

    /// <summary>
    /// Ignores remove operations; the server's response text is taken as the stored file name, and
    /// once set UploadSuccessful stays true for the rest of this component's life.
    /// </summary>
    async Task OnSuccessHandler(UploadSuccessEventArgs e)
    {
    if (e.Operation == UploadOperationType.Upload) 
        {
            FilePath = e.Request.ResponseText;
            InfoTag.TeilnehmerUploads.Add(new AktionUploadViewModel { filename = FilePath });
            UploadSuccessful = true;

        }

    }

    public EventCallback OnInfoChanged { get; set; }


    /// <summary>
    /// A checked box appends the id, even if it is already in the list, while an unchecked box
    /// rebuilds the list without every copy of that id.
    /// </summary>
    async void OptionBoxValueChangedHandler(int idInt, int? ranking, string interesse, string beschreibung, bool value)
    {
        if (value)
        {
            InfoTag.InteressensGebieteIds.Add(idInt);
        }
        else
        {
            InfoTag.InteressensGebieteIds = InfoTag.InteressensGebieteIds.Where(x => x != idInt).ToList();
        }
    }


    /// <summary>
    /// Forwards the typed postal code as a string, or null when the input is null, so the parent
    /// can react to it.
    /// </summary>
    async Task PLZChangedHandler(object input)
    {
        await OnPLZChanged.InvokeAsync(input?.ToString());
    }

    private async Task OnValidSubmitHandler()
    {
        // A required upload with no successful upload only shows the warning; the model is not
        // handed to the parent.
        if (InfoTag.UploadRequired && !UploadSuccessful)
        {
            ShowUploadWarningLabel = true;
        }
        else
        {
            // When the flag is exactly false, the single selected option in OptionsId is added to
            // the interest ids, which the checkbox handler would fill in multi-select mode.
            if (Aktion.OptionenMehrfachAuswahl == false)
            {
                InfoTag.InteressensGebieteIds.Add(InfoTag.OptionsId);
            }




            await OnAnmelden.InvokeAsync(InfoTag);
            ShowWizard = false;
            Back = false;
        }

    }

    public List<KeyValuePair<string, string>> Anreden { get; set; } = new();
    /// <summary>
    /// Toolbar for the rich text editor: text style, alignment, lists, links and images, tables
    /// with row and cell tools, and font settings.
    /// </summary>
    public List<IEditorTool> Tools { get; set; } = new List<IEditorTool>
    {
     
    new Telerik.Blazor.Components.Editor.EditorButtonGroup(
        new Telerik.Blazor.Components.Editor.Bold(),
        new Telerik.Blazor.Components.Editor.Italic(),
        new Telerik.Blazor.Components.Editor.Underline()
    ),
    new Telerik.Blazor.Components.Editor.EditorButtonGroup(
        new Telerik.Blazor.Components.Editor.AlignLeft(),
        new Telerik.Blazor.Components.Editor.AlignCenter(),
        new Telerik.Blazor.Components.Editor.AlignRight()
    ),
    new Telerik.Blazor.Components.Editor.UnorderedList(),
    new Telerik.Blazor.Components.Editor.EditorButtonGroup(
        new Telerik.Blazor.Components.Editor.CreateLink(),
        new Telerik.Blazor.Components.Editor.Unlink(),
        new Telerik.Blazor.Components.Editor.InsertImage()
    ),
    new Telerik.Blazor.Components.Editor.InsertTable(),
    new Telerik.Blazor.Components.Editor.EditorButtonGroup(
        new Telerik.Blazor.Components.Editor.AddRowBefore(),
        new Telerik.Blazor.Components.Editor.AddRowAfter(),
        new Telerik.Blazor.Components.Editor.MergeCells(),
        new Telerik.Blazor.Components.Editor.SplitCell()
    ),
    new Telerik.Blazor.Components.Editor.Format(),
    new Telerik.Blazor.Components.Editor.FontSize(),
    new Telerik.Blazor.Components.Editor.FontFamily()

};

    #endregion
}
