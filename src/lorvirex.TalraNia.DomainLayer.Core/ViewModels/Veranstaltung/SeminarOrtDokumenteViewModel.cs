/*
 * Describes one document of a seminar location: title, file and type text.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;

public class SeminarOrtDokumenteViewModel
{
    public string? Titel { get; set; }
    public string? Datei { get; set; }
    public string Typ { get; set; } = "";
}
