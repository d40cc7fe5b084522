using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor;
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;
using lorvirex.TalraNia.Models.Core.Settings;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;

public partial class Veranstaltung
{
    // Parameters vom MainLayout

    /// <summary>
    /// Rolle des Campus-Benutzers
    /// </summary>
    [Parameter, EditorRequired]
    public CampusRolle? Rolle { get; set; }

    /// <summary>
    /// Settings der Plattform
    /// </summary>
    [Parameter, EditorRequired]
    public A1SettingsCollection Settings { get; set; } = null!;

    /// <summary>
    /// ViewModel der Veranstaltung
    /// </summary>
    [Parameter, EditorRequired]
    public SeminarEinheitViewModel SeminarEinheit { get; set; } = null!;

    /// <summary>
    /// Button-Event zum Anzeigen der Details für eine Datei
    /// </summary>
    [Parameter, EditorRequired]
    public EventCallback<SeminarSkripteViewModel> GetSkriptDetails { get; set; }

    /// <summary>
    /// Login-Profil des Teilnehmers an einer Veranstaltung
    /// </summary>
    [Parameter]
    public TeilnehmerSeminarEinheitViewModel? TeilnehmerSeminarEinheit { get; set; }

    /// <summary>
    /// Veranstaltung ist editierbar - Liste Anmeldung
    /// </summary>
    [Parameter]
    public bool TeilnehmerEditable { get; set; }

    /// <summary>
    /// Button-Event zum Anzeigen der Details zu einer Aufzeichnung
    /// </summary>
    [Parameter]
    public EventCallback<SeminarEinheitDetailViewModel> OnShowZoomAufzeichnungen { get; set; }

    /// <summary>
    /// Button-Event zum Speichern der Evaluation-Ergebnisse
    /// </summary>
    [Parameter]
    public EventCallback<List<EvaluationViewModel>> OnSaveEvaluation { get; set; }

    /// <summary>
    /// Button-Event zum Erstellen einer neuen Anmeldung für eine Veranstaltung
    /// </summary>
    [Parameter]
    public EventCallback<TeilnehmerSeminarEinheitViewModel> OnVeranstaltungAnmelden { get; set; }

    /// <summary>
    /// Button-Event zum Entfernen einer bestehenden Anmeldung für eine Veranstaltung
    /// </summary>
    [Parameter]
    public EventCallback<TeilnehmerSeminarEinheitViewModel> OnVeranstaltungAbmelden { get; set; }

    // ----------------------------------------------------------------------------------
    // Parameter vom Programm
    // ----------------------------------------------------------------------------------

    /// <summary>
    /// FontAwesome-Klassenbezeichnungen
    /// </summary>
    [Inject]
    private FontAwesomeIconClasses fontawesome { get; set; } = null!;

    /// <summary>
    /// Parameter für die Anzeige des Fensters mit Aufzeichnung-Details
    /// </summary>
    public SeminarEinheitDetailViewModel SelectedSeminarEinheitDetail { get; set; } = null!;

    /// <summary>
    /// Window-Parameter für die Anzeige von Details zu einer Aufzeichnung
    /// </summary>
    public WindowState windowState { get; set; }

    /// <summary>
    /// Auszuzeichnende ZoomAufzeichnungen innerhalb der Veranstaltung anzeigen
    /// </summary>
    [Parameter]
    public bool ShowAufzeichnungen { get; set; } = true;

    /// <summary>
    /// Bemerkungen zur Veranstaltung anzeigen
    /// </summary>
    [Parameter]
    public bool ShowBemerkungen { get; set; } = true;

    /// <summary>
    /// Status der Sichtbarkeit des Fensters mit Aufzeichnung-Detais
    /// </summary>
    public bool ShowZoomAufzeichnungWindow { get; set; }

    /// <summary>
    /// korrespondierende Aufzeichnungen zur Veranstaltung
    /// </summary>
    [Parameter]
    public List<ZoomRecordingFile> ZoomAufzeichnungen { get; set; } = new();

    /// <summary>
    /// Hilfsvariable zur Sichtbarkeit der An-/Abmeldung
    /// </summary>
    private bool? anAbmeldenVisible { get; set; }

    /// <summary>
    /// Window-Status für kleinere Mobile-Geräte
    /// </summary>
    private bool isSmallDown { get; set; }

    /// <summary>
    /// Fenstergröße des Aufzeichnung-Details
    /// </summary>
    public string windowSize { get; set; } = "md";

    /// <summary>
    /// The value is computed only once, while anAbmeldenVisible is still null and both Rolle and
    /// TeilnehmerSeminarEinheit are set. Until then it stays null. Later parameter changes do not
    /// recompute it.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (Rolle != null && TeilnehmerSeminarEinheit != null)
        {
            if (anAbmeldenVisible == null)
            {
                // Registering and unregistering are offered only to Teilnehmer, and only when all
                // of these hold. SeminarFormId must not be 4, 5 or 8. A Lernzielpfuefung form
                // needs UseLzKlausurAbsage, and null Settings counts as off. AblaufDatum must be
                // after today, so today itself fails, but Online-Tutorium ignores the date. A
                // passed module hides it unless the participant is already registered, so an
                // existing registration can still be cancelled.
                anAbmeldenVisible = await Task.Run<bool?>(() =>
                    Rolle == CampusRolle.Teilnehmer
                    && TeilnehmerSeminarEinheit.SeminarFormId != 4
                    && TeilnehmerSeminarEinheit.SeminarFormId != 8
                    && TeilnehmerSeminarEinheit.SeminarFormId != 5
                    && (TeilnehmerSeminarEinheit.SeminarFormId != (int)SeminarFormCodes.Lernzielpfuefung || (Settings?.UseLzKlausurAbsage ?? false))
                    && (TeilnehmerSeminarEinheit.AblaufDatum > DateTime.Today || TeilnehmerSeminarEinheit.SeminarTyp == "Online-Tutorium")
                    && (!TeilnehmerSeminarEinheit.IsModulFromSeminarBestanden || TeilnehmerSeminarEinheit.Angemeldet));
            }
        }
    }

    /// <summary>
    /// Handling Event-Funktion zum Anzeigen der Aufzeichnungsinformation
    /// Aufzeichnungsinformation wird in der Hauptkomponente zugewiesen, am Bildschirm angezeigt
    /// </summary>
    /// <param name="seminarEinheitDetail"></param>
    /// <returns></returns>
    private async Task ShowZoomAufzeichnungen(SeminarEinheitDetailViewModel seminarEinheitDetail)
    {
        // Size and state are reset on every opening, so a window that was resized before reopens
        // at default.
        SelectedSeminarEinheitDetail = seminarEinheitDetail;
        windowSize = "md";
        windowState = WindowState.Default;

        ShowZoomAufzeichnungWindow = true;

        // Local window state is set first. The parent then loads the recordings for the selected
        // detail.
        await OnShowZoomAufzeichnungen.InvokeAsync(seminarEinheitDetail);
    }

    /// <summary>
    /// Handling Event-Funktion zum Speichern der Evaluation-Ergebnisse
    /// </summary>
    /// <returns></returns>
    private async Task SaveEvaluation(List<EvaluationViewModel> evaluationItems)
    {
        await OnSaveEvaluation.InvokeAsync(evaluationItems);
    }
}
