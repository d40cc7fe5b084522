/*
 * One assessment date of a participant, with its Lernzielform and flags for whether it is
 * registered and bookable.
 */
using lorvirex.TalraNia.Models.Core.Enums;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

public class TeilnehmerLeistung
{
    public Lernzielform LernzielForm { get; set; }
    public DateTime DatumVeranstaltung { get; set; }
    public bool Angemeldet { get; set; }
    public bool Buchbar { get; set; }
}
