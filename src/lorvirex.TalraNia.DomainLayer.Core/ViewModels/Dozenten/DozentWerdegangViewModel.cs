/*
 * One entry of a lecturer's career: optional start and end dates, a description and the kind of
 * entry.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Dozenten;

public class DozentWerdegangViewModel
{
    public DateTime? DatumVon { get; set; }
    public DateTime? DatumBis { get; set; }
    public string Beschreibung { get; set; } = "";
    public string WerdegangTyp { get; set; } = "";
}
