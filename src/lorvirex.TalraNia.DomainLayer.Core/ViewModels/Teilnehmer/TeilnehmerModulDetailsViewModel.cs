/*
 * Gathers what belongs to one module of a participant. This covers the type, semester, grade and
 * start date, the teaching units, and documents split by media kind. It also covers booked and
 * bookable events, achievements and lecturers. All lists start empty.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

public class TeilnehmerModulDetailsViewModel
{
    public int ModulTypId { get; set; }
    public string ModulTyp { get; set; } = "";
    public string ModulTypBadgeCss { get; set; } = "";
    public string Semester { get; set; } = "";
    public decimal? Note { get; set; }
    public string? Beschreibung { get; set; }
    public DateTime? ModulStartDatum { get; set; }

    public List<StudiumLhModulViewModel> Lehreinheiten { get; set; } = new();
    public List<ModulDokumenteViewModel> Podcasts { get; set; } = new();
    public List<ModulDokumenteViewModel> OnlineVorlesungen { get; set; } = new();
    public List<ModulDokumenteViewModel> WebbasedTraining { get; set; } = new();
    public List<ModulDokumenteViewModel> Webcast { get; set; } = new();
    public List<ModulDokumenteViewModel> Arbeitsunterlagen { get; set; } = new();
    public List<TeilnehmerEvent> ModulVeranstaltungen { get; set; } = new();
    public List<SeminarViewModel> ModulVeranstaltungenBuchbar { get; set; } = new();
    /// <summary>
    /// This is true when either event list has entries. The ?. handles a null list, because a
    /// lifted null &gt; 0 is false. For example, no booked events and two bookable seminars give
    /// true.
    /// </summary>
    public bool HasVeranstaltungen => ModulVeranstaltungen?.Count > 0 || ModulVeranstaltungenBuchbar?.Count > 0;
    public List<TeilnehmerLeistung> StudiumLeistungen { get; set; } = new();
    public List<DozentenViewModel> ModulDozenten { get; set; } = new();
}
