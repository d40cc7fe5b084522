/*
 * One seminar unit as a participant sees it. It carries dates, form, registration deadline,
 * cancellation and registration flags, remaining capacity with a color string, free places and
 * location. SeminarForm sits next to the raw SeminarFormId, and nothing here keeps the two in
 * step. OrtId and SeminarOrt can both be null.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;
using lorvirex.TalraNia.Models.Core.Enums;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

public class TeilnehmerSeminarEinheitViewModel
{
    public int SeminarEinheitId { get; set; }
    public string Titel { get; set; } = "";
    public string SeminarTyp { get; set; } = "";
    public int SeminarFormId { get; set; }
    public SeminarFormen SeminarForm { get; set; }
    public DateTime Von { get; set; }
    public DateTime AblaufDatum { get; set; }
    public string DatumsAngabe { get; set; } = "";
    public int? AnmeldeFristInTagen { get; set; }
    public bool IgnoreVeranstaltungsabsage { get; set; }
    public bool AZVW { get; set; }
    public bool Abgesagt { get; set; }
    public bool Angemeldet { get; set; }
    public bool NurUnterlagen { get; set; }
    public bool IsModulFromSeminarBestanden { get; set; }
    public double RestKapazitaet { get; set; }
    public string RestKapazitaetColor { get; set; } = "";
    public int FreiePlaetze { get; set; }
    public int? OrtId { get; set; }
    public SeminarOrtViewModel? SeminarOrt { get; set; }
}
