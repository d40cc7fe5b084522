/*
 * Shows one group of a participant's achievements together with the actions for that group. The
 * parent passes every list and callback, and contentTemplateItem.Id, read as Gruppe, selects the
 * list Leistungen returns and the actions that apply: single upload, multi-file upload, web test,
 * exam booking or withdrawal. The component keeps only window state (selectedLeistung and two show
 * flags) and reports every change through EventCallbacks. Several callbacks pass positions in
 * Leistungen, Uploads or the attest list, so the parent must resolve them against the same lists
 * in the same order.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Webtest;
using lorvirex.TalraNia.Models.Core.Enums;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer;

/// <summary>
/// Inhalt einer Leistungsgruppe (Tab bzw. Panel) der <see cref="TeilnehmerLeistungenUebersicht"/>:
/// die Liste der Leistungen, die zu <see cref="contentTemplateItem"/>.Id gehört, mit den Aktionen der Gruppe.
/// </summary>
public partial class TeilnehmerLeistungenContent
{
    #region Parameters

    /// <summary>
    /// Die Gruppe; die Ids sind die aus <c>TeilnehmerLeistungenUebersicht.InitContentList</c>
    /// </summary>
    [Parameter] [EditorRequired] public ContentTemplateItem contentTemplateItem { get; set; }

    [Parameter] [EditorRequired] public CampusRolle Rolle { get; set; }
    [Parameter] [EditorRequired] public A1SettingsCollection Settings { get; set; }
    [Parameter] [EditorRequired] public bool IsHochschule { get; set; }
    /// <summary>
    /// Shows the exam booking action only together with a bound OnOpenPruefungBuchenEditor and a
    /// Klausuren or MuendlichePruefungen group.
    /// </summary>
    [Parameter] [EditorRequired] public bool UsePruefungsAnmeldung { get; set; }

    #region Leistungen je Lernzielform

    /// <summary>
    /// Each list feeds exactly one group through Leistungen. A list passed as null shows as an
    /// empty group, because Leistungen falls back to a new empty list, and any position looked up
    /// in that list is -1.
    /// </summary>
    [Parameter] public List<TeilnehmerLeistung> Abschlussarbeiten { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> AngemeldeteLeistungen { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Ausbildungsnachweise { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Einsendearbeiten { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Fallstudien { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Hausarbeiten { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Klausuren { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Lehrprobe { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Lizenzen { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> MuendlichePruefungen { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Praesentationen { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Praxisphasen { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Projektarbeiten { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Uebungsklausuren { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Unterrichtsentwuerfe { get; set; } = [];
    /// <summary>
    /// Shown in Gruppe.Webtests (id 7), not in Gruppe.Tests.
    /// </summary>
    [Parameter] public List<TeilnehmerLeistung> Webpruefungen { get; set; } = [];
    /// <summary>
    /// Shown in Gruppe.Tests (id 6). The names cross over the same way as the labels in
    /// GetLernzielFormText, where WebTest reads Test.
    /// </summary>
    [Parameter] public List<TeilnehmerLeistung> Webtests { get; set; } = [];
    [Parameter] public List<TeilnehmerLeistung> Zertifikate { get; set; } = [];

    #endregion

    #region Atteste

    [Parameter] public List<TeilnehmerAttestViewModel> TeilnehmerAttesteViewModel { get; set; } = [];

    /// <summary>
    /// Download eines Attests; übergeben wird die Position in <see cref="TeilnehmerAttesteViewModel"/>
    /// </summary>
    [Parameter] public EventCallback<int> OnDownloadAttest { get; set; }

    /// <summary>
    /// AddAttest passes a new, empty TeilnehmerAttestViewModel; filling it in is left to the
    /// parent.
    /// </summary>
    [Parameter] public EventCallback<TeilnehmerAttestViewModel> OnAddAttest { get; set; }

    #endregion

    #region Upload

    [Parameter] public string UploadSaveUrl { get; set; } = "";

    /// <summary>
    /// Die bereits hochgeladenen Dateien der im Mehrfach-Upload geöffneten Leistung
    /// </summary>
    [Parameter] public List<TeilnehmerUploadViewModel> Uploads { get; set; } = [];

    /// <summary>
    /// Counts toward HasAktionen in upload groups. UploadSubmitted awaits this callback before it
    /// closes the upload window.
    /// </summary>
    [Parameter] public EventCallback<TeilnehmerUploadViewModel> OnUploadSubmitted { get; set; }
    /// <summary>
    /// MultiUploadSuccess passes the first file's name, with the upload response text as FilePath.
    /// </summary>
    [Parameter] public EventCallback<TeilnehmerUploadViewModel> OnMultiUploadFileUploaded { get; set; }
    /// <summary>
    /// Raised after the multi-upload window is flagged open; the parent can then load Uploads for
    /// that achievement.
    /// </summary>
    [Parameter] public EventCallback<TeilnehmerLeistung> OnMultiUploadOpened { get; set; }

    /// <summary>
    /// Löschen einer Datei; übergeben wird die Position in <see cref="Uploads"/>
    /// </summary>
    [Parameter] public EventCallback<int> OnMultiUploadDeleted { get; set; }

    /// <summary>
    /// Abgabe des Mehrfach-Uploads; übergeben wird die Position der Leistung in der Liste der Gruppe
    /// </summary>
    [Parameter] public EventCallback<int> OnMultiUploadSubmitted { get; set; }

    #endregion

    #region Webtest

    /// <summary>
    /// Ergebnis anzeigen; übergeben wird die Position der Leistung in der Liste der Gruppe
    /// </summary>
    [Parameter] public EventCallback<int> OnShowErgebnis { get; set; }

    [Parameter] public EventCallback<TeilnehmerWebtestViewModel> OnStartWebtest { get; set; }

    #endregion

    #region Buchung

    /// <summary>
    /// Receives the achievement to book. Once bound, it makes HasAktionen true in every group, not
    /// only in exam groups.
    /// </summary>
    [Parameter] public EventCallback<TeilnehmerLeistung> OnOpenKlausurBuchenEditor { get; set; }
    [Parameter] public EventCallback OnOpenPruefungBuchenEditor { get; set; }

    #endregion

    #endregion

    [Inject] private FontAwesomeIconClasses fontawesome { get; set; } = null!;

    #region Gruppen

    /// <summary>
    /// Die Ids der Gruppen, wie sie <c>TeilnehmerLeistungenUebersicht.InitContentList</c> vergibt
    /// </summary>
    private enum Gruppe
    {
        /// <summary>
        /// These numbers must equal the Ids the parent assigns. AktuelleGruppe casts without a
        /// range check, so changing a number moves a list to a different tab.
        /// </summary>
        Klausuren = 0,
        MuendlichePruefungen = 1,
        Hausarbeiten = 2,
        Einsendearbeiten = 3,
        Fallstudien = 4,
        Projektarbeiten = 5,
        Tests = 6,
        Webtests = 7,
        Lehrproben = 8,
        Unterrichtsentwuerfe = 9,
        Praesentationen = 10,
        Lizenzen = 11,
        Zertifikate = 12,
        Praxisphasen = 13,
        Abschlussarbeiten = 14,
        Ausbildungsnachweise = 15,
        Uebungsklausuren = 16,
        Ruecktritt = 17
    }

    /// <summary>
    /// Null when contentTemplateItem is null. An Id outside 0 to 17, for example 20, still casts to
    /// an unnamed Gruppe value: Leistungen then returns an empty list and every Is…Gruppe flag is
    /// false.
    /// </summary>
    private Gruppe? AktuelleGruppe => (Gruppe?)contentTemplateItem?.Id;

    /// <summary>
    /// Die Leistungen der Gruppe
    /// </summary>
    private List<TeilnehmerLeistung> Leistungen => AktuelleGruppe switch
    {
        Gruppe.Klausuren => Klausuren,
        Gruppe.MuendlichePruefungen => MuendlichePruefungen,
        Gruppe.Hausarbeiten => Hausarbeiten,
        Gruppe.Einsendearbeiten => Einsendearbeiten,
        Gruppe.Fallstudien => Fallstudien,
        Gruppe.Projektarbeiten => Projektarbeiten,
        Gruppe.Tests => Webtests,
        Gruppe.Webtests => Webpruefungen,
        Gruppe.Lehrproben => Lehrprobe,
        Gruppe.Unterrichtsentwuerfe => Unterrichtsentwuerfe,
        Gruppe.Praesentationen => Praesentationen,
        Gruppe.Lizenzen => Lizenzen,
        Gruppe.Zertifikate => Zertifikate,
        Gruppe.Praxisphasen => Praxisphasen,
        Gruppe.Abschlussarbeiten => Abschlussarbeiten,
        Gruppe.Ausbildungsnachweise => Ausbildungsnachweise,
        Gruppe.Uebungsklausuren => Uebungsklausuren,
        Gruppe.Ruecktritt => AngemeldeteLeistungen,
        _ => null
    } ?? [];

    /// <summary>
    /// Arbeiten, die als eine Datei abgegeben werden
    /// </summary>
    private bool IsUploadGruppe => AktuelleGruppe is Gruppe.Hausarbeiten or Gruppe.Einsendearbeiten or Gruppe.Fallstudien
        or Gruppe.Projektarbeiten or Gruppe.Unterrichtsentwuerfe or Gruppe.Abschlussarbeiten;

    /// <summary>
    /// Nachweise, die aus mehreren Dateien bestehen
    /// </summary>
    private bool IsMultiUploadGruppe => AktuelleGruppe is Gruppe.Praxisphasen or Gruppe.Ausbildungsnachweise;

    private bool IsWebtestGruppe => AktuelleGruppe is Gruppe.Tests or Gruppe.Webtests;

    private bool IsRuecktrittGruppe => AktuelleGruppe is Gruppe.Ruecktritt;

    /// <summary>
    /// The is pattern binds tighter than &amp;&amp;, so this reads: UsePruefungsAnmeldung
    /// &amp;&amp; bound callback &amp;&amp; (group is Klausuren or MuendlichePruefungen). For
    /// example, Hausarbeiten with both set gives false.
    /// </summary>
    private bool ShowPruefungBuchen => UsePruefungsAnmeldung && OnOpenPruefungBuchenEditor.HasDelegate
        && AktuelleGruppe is Gruppe.Klausuren or Gruppe.MuendlichePruefungen;

    /// <summary>
    /// The Klausur booking callback counts in every group; each other callback counts only in its
    /// own kind of group. For example, Hausarbeiten with only OnUploadSubmitted bound gives true,
    /// and Klausuren with the same gives false. ShowPruefungBuchen and the attest callbacks play no
    /// part.
    /// </summary>
    private bool HasAktionen => OnOpenKlausurBuchenEditor.HasDelegate
        || (IsUploadGruppe && OnUploadSubmitted.HasDelegate)
        || (IsMultiUploadGruppe && OnMultiUploadOpened.HasDelegate)
        || (IsWebtestGruppe && (OnStartWebtest.HasDelegate || OnShowErgebnis.HasDelegate));

    /// <summary>
    /// Maps WebPruefung to Webtest, WebTest to Test and Lernplattform to Lizenz. A value without a
    /// name, such as (Lernzielform)40, falls back to ToString and gives "40".
    /// </summary>
    private static string GetLernzielFormText(Lernzielform lernzielForm) => lernzielForm switch
    {
        Lernzielform.Abschlußarbeit => "Abschlussarbeit",
        Lernzielform.Ausbildungsnachweis => "Ausbildungsnachweis",
        Lernzielform.Einsendearbeit => "Einsendearbeit",
        Lernzielform.Fallstudie => "Fallstudie",
        Lernzielform.Hausarbeit => "Hausarbeit",
        Lernzielform.Klausur => "Klausur",
        Lernzielform.Lehrprobe => "Lehrprobe",
        Lernzielform.Lernplattform => "Lizenz",
        Lernzielform.MuendlichePruefung => "mündliche Prüfung",
        Lernzielform.Praesentation => "Präsentation",
        Lernzielform.Praxisphase => "Praxisphase",
        Lernzielform.Projektarbeit => "Projektarbeit",
        Lernzielform.Uebungsklausur => "Übungsklausur",
        Lernzielform.UnterrichtsentwurfUTE => "Unterrichtsentwurf",
        Lernzielform.WebPruefung => "Webtest",
        Lernzielform.WebTest => "Test",
        Lernzielform.Zertifikat => "Zertifikat",
        _ => lernzielForm.ToString()
    };

    #endregion

    #region Upload-Fenster

    /// <summary>
    /// Die Leistung, für die das Upload-Fenster geöffnet ist
    /// </summary>
    private TeilnehmerLeistung? selectedLeistung { get; set; }

    private bool showUploadWindow { get; set; }
    /// <summary>
    /// Opened in OpenMultiUpload and cleared in MultiUploadSubmitted. selectedLeistung is not reset
    /// when either window closes.
    /// </summary>
    private bool showMultiUploadWindow { get; set; }

    /// <summary>
    /// With no selected achievement, the part after the colon is empty.
    /// </summary>
    private string UploadWindowTitle => $"{contentTemplateItem?.Title}: {selectedLeistung?.DatumVeranstaltung:d}";

    #endregion

    #region Methods

    private async Task OpenKlausurBuchenEditor(TeilnehmerLeistung leistung)
    {
        await OnOpenKlausurBuchenEditor.InvokeAsync(leistung);
    }

    /// <summary>
    /// InvokeAsync on an EventCallback with no delegate does nothing, so these forwarding methods
    /// need no HasDelegate check.
    /// </summary>
    private async Task OpenPruefungBuchenEditor()
    {
        await OnOpenPruefungBuchenEditor.InvokeAsync();
    }

    private void OpenUpload(TeilnehmerLeistung leistung)
    {
        selectedLeistung = leistung;
        showUploadWindow = true;
    }

    /// <summary>
    /// The window closes only after the parent's handler finishes. If that handler throws,
    /// showUploadWindow stays true.
    /// </summary>
    private async Task UploadSubmitted(TeilnehmerUploadViewModel upload)
    {
        await OnUploadSubmitted.InvokeAsync(upload);
        showUploadWindow = false;
    }

    /// <summary>
    /// selectedLeistung is set first because MultiUploadSubmitted later looks it up in Leistungen.
    /// </summary>
    private async Task OpenMultiUpload(TeilnehmerLeistung leistung)
    {
        selectedLeistung = leistung;
        showMultiUploadWindow = true;
        await OnMultiUploadOpened.InvokeAsync(leistung);
    }

    /// <summary>
    /// Only completed uploads are passed on; remove operations are ignored. Only Files[0] is read,
    /// so any further files in the same event are not reported, and the server's response text
    /// becomes FilePath.
    /// </summary>
    private async Task MultiUploadSuccess(UploadSuccessEventArgs args)
    {
        if (args.Operation == UploadOperationType.Upload)
        {
            await OnMultiUploadFileUploaded.InvokeAsync(new TeilnehmerUploadViewModel
            {
                FileName = args.Files[0].Name,
                FilePath = args.Request.ResponseText
            });
        }
    }

    private async Task MultiUploadDeleted(TeilnehmerUploadViewModel upload)
    {
        // TeilnehmerUploadViewModel does not override Equals, so IndexOf matches by reference. An
        // item missing from the current Uploads list, for example after the parent replaced it
        // with new objects, gives -1.
        await OnMultiUploadDeleted.InvokeAsync(Uploads.IndexOf(upload));
    }

    /// <summary>
    /// The window closes even when no achievement is selected. The position comes from the current
    /// Leistungen, so -1 reaches the parent if that list no longer holds the object.
    /// </summary>
    private async Task MultiUploadSubmitted()
    {
        if (selectedLeistung != null)
        {
            await OnMultiUploadSubmitted.InvokeAsync(Leistungen.IndexOf(selectedLeistung));
        }
        showMultiUploadWindow = false;
    }

    private async Task StartWebtest(TeilnehmerLeistung leistung)
    {
        await OnStartWebtest.InvokeAsync(new TeilnehmerWebtestViewModel { Leistung = leistung });
    }

    private async Task ShowErgebnis(TeilnehmerLeistung leistung)
    {
        // In Gruppe.Tests this is the position in Webtests; it is -1 if the achievement is not in
        // the group's list.
        await OnShowErgebnis.InvokeAsync(Leistungen.IndexOf(leistung));
    }

    private async Task AddAttest()
    {
        await OnAddAttest.InvokeAsync(new TeilnehmerAttestViewModel());
    }

    private async Task DownloadAttest(int index)
    {
        await OnDownloadAttest.InvokeAsync(index);
    }

    #endregion
}
