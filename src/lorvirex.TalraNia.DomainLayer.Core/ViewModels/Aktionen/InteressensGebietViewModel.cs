/*
 * Holds one area of interest: its id, an optional ranking, a name and a description.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;

public class InteressensGebietViewModel
{
    public int IdInt { get; set; }
    public int? Ranking { get; set; }
    public string Interesse { get; set; } = "";
    public string Beschreibung { get; set; } = "";
}
