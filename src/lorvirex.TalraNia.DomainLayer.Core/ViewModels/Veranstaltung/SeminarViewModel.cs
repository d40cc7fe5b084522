/*
 * Groups a seminar's id, title and type with the participant's seminar units; the unit list starts
 * empty.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;

public class SeminarViewModel
{
    public int SeminarId { get; set; }
    public string Titel { get; set; } = "";
    public string Typ { get; set; } = "";
    public List<TeilnehmerSeminarEinheitViewModel> TeilnehmerSeminareinheiten { get; set; } = new();
}
