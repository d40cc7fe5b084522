/*
 * One training entry of an Azubi. VonBisText formats both dates as short dates joined by " - ",
 * and a null date leaves its side empty.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiAusbildungDetailViewModel
{
    public int? AusbildungId { get; set; }
    public int AzubiId { get; set; }
    public int? AubArt { get; set; }
    public string AusbildungText { get; set; } = "";
    public DateTime? Von { get; set; }
    public DateTime? Bis { get; set; }
    public string VonBisText => $"{Von:d} - {Bis:d}";
}
