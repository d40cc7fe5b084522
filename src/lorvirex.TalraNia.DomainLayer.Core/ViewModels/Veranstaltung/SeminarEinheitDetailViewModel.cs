/*
 * Holds ready-made display strings for one detail line of a seminar unit: title with and without
 * time, period in long and short form, place, recording and lecturer list. SeminarEinheitViewModel
 * keeps these in SeminarDetails.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;

public class SeminarEinheitDetailViewModel
{
    public string Titel { get; set; } = "";
    public string TitelMitUhrzeit { get; set; } = "";
    public DateTime? Von { get; set; }
    public DateTime? Bis { get; set; }
    public string ZeitraumVonBis { get; set; } = "";
    public string ZeitraumVonBisShort { get; set; } = "";
    public string? Lernzielname { get; set; }
    public int? OrtId { get; set; }
    public string OrtsAngabe { get; set; } = "";
    public string? Aufzeichnung { get; set; }
    public string DozentenListe { get; set; } = "";
}
