/*
 * Base document data that ModulDokumenteViewModel extends; DokumentenTyp is a plain int code.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class DokumenteViewModel
{
    public string? Titel { get; set; }
    public string? Dateiname { get; set; }
    public int DokumentenTyp { get; set; }
    public bool LoadPdfBytes { get; set; }
}
