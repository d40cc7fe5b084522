/*
 * Describes one appointment in a participant's schedule: dates, place, seminar form and status
 * flags. Buchen.CreateTeilnehmerEvent builds one from a booked seminar unit and sets Angemeldet,
 * DatumFreigabe and TerminFreigabe to true. It leaves DatumBis null and passes the result to
 * OnSeminarEinheitBuchen.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;
using lorvirex.TalraNia.Models.Core.Enums;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class TeilnehmerEvent
{
    public int SeminarEinheitId { get; set; }
    public int? SeminarTypId { get; set; }
    public string Titel { get; set; } = "";
    public string Typ { get; set; } = "";
    public DateTime? DatumVon { get; set; }
    public DateTime? DatumBis { get; set; }
    public string Datum { get; set; } = "";
    public int? OrtId { get; set; }
    public SeminarOrtViewModel? SeminarOrt { get; set; }
    public SeminarFormen SeminarForm { get; set; }
    public bool Teilgenommen { get; set; }
    public bool Abgesagt { get; set; }
    public bool VeranstaltungVorbei { get; set; }
    public bool VeranstaltungHatBegonnen { get; set; }
    public bool NurUnterlagen { get; set; }
    public bool Angemeldet { get; set; }
    public bool DatumFreigabe { get; set; }
    public bool TerminFreigabe { get; set; }
    public bool AnmeldungNochNichtMoeglich { get; set; }
    public int AnmeldeFristInTagenVorher { get; set; }
}
