using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.Models.Core.Settings;
using Microsoft.AspNetCore.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer;

/// <summary>
/// Buchungsformular im Buchungsfenster der <see cref="BuchbareTermine"/>
/// </summary>
public partial class Buchen
{
    #region Parameters

    /// <summary>
    /// Die zu buchende Seminareinheit
    /// </summary>
    [Parameter] [EditorRequired] public TeilnehmerSeminarEinheitViewModel SeminarEinheit { get; set; }

    /// <summary>
    /// Schließt das Buchungsfenster
    /// </summary>
    [Parameter] [EditorRequired] public Func<Task<bool>> CloseForm { get; set; }

    /// <summary>
    /// Bucht die Seminareinheit; übergeben wird der Termin, der daraus entsteht
    /// </summary>
    [Parameter] [EditorRequired] public Func<TeilnehmerEvent, Task> OnSeminarEinheitBuchen { get; set; }

    [Parameter] [EditorRequired] public A1SettingsCollection Settings { get; set; }

    #endregion

    [Inject] private FontAwesomeIconClasses fontawesome { get; set; } = null!;

    #region Properties

    private bool isBooking { get; set; }

    /// <summary>
    /// Frist zur Anmeldung in Tagen vor Beginn
    /// </summary>
    private int AnmeldeFristInTagen => SeminarEinheit?.AnmeldeFristInTagen ?? Settings?.MinFristTageAnmeldungSeminar ?? 0;

    private DateTime? Anmeldeschluss => SeminarEinheit?.Von.AddDays(-AnmeldeFristInTagen);

    /// <summary>
    /// Warum die Seminareinheit nicht gebucht werden kann; null, wenn sie gebucht werden kann
    /// </summary>
    private string? Hinweis => SeminarEinheit switch
    {
        null => "Es ist kein Termin ausgewählt.",
        { Abgesagt: true } => "Dieser Termin wurde abgesagt.",
        { Angemeldet: true } => "Du bist zu diesem Termin bereits angemeldet.",
        _ => null
    };

    private bool CanBuchen => Hinweis == null && !isBooking && OnSeminarEinheitBuchen != null;

    #endregion

    #region Methods

    /// <summary>
    /// Der Termin, der aus der Buchung der Seminareinheit entsteht
    /// </summary>
    private TeilnehmerEvent CreateTeilnehmerEvent() => new()
    {
        SeminarEinheitId = SeminarEinheit.SeminarEinheitId,
        Titel = SeminarEinheit.Titel,
        Typ = SeminarEinheit.SeminarTyp,
        DatumVon = SeminarEinheit.Von,
        Datum = SeminarEinheit.DatumsAngabe,
        OrtId = SeminarEinheit.OrtId,
        SeminarOrt = SeminarEinheit.SeminarOrt,
        SeminarForm = SeminarEinheit.SeminarForm,
        NurUnterlagen = SeminarEinheit.NurUnterlagen,
        AnmeldeFristInTagenVorher = AnmeldeFristInTagen,
        Angemeldet = true,
        DatumFreigabe = true,
        TerminFreigabe = true
    };

    private async Task BuchenClick()
    {
        if (!CanBuchen)
        {
            return;
        }

        isBooking = true;
        try
        {
            await OnSeminarEinheitBuchen(CreateTeilnehmerEvent());
        }
        finally
        {
            isBooking = false;
        }
    }

    private async Task AbbrechenClick()
    {
        if (CloseForm != null)
        {
            await CloseForm();
        }
    }

    #endregion
}
