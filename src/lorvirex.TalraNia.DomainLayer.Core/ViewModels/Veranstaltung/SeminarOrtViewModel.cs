/*
 * Holds a location's full address line and its documents, empty by default.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;

public class SeminarOrtViewModel
{
    public string VolleAnschrift { get; set; } = "";
    public List<SeminarOrtDokumenteViewModel> Dokumente { get; set; } = new();
}
