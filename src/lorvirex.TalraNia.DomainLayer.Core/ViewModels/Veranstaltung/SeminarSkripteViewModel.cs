/*
 * Describes one script of a seminar unit, with its release date and whether that date has been
 * reached.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;

public class SeminarSkripteViewModel
{
    public string Titel { get; set; } = "";
    public string? Skript { get; set; }
    public DateTime? AusgabeDatum { get; set; }
    public bool AusgabeDatumErreicht { get; set; }
}
