/*
 * One work-experience entry of an Azubi. VonBisText joins both dates in the current culture's
 * short date format, and a null date leaves its side blank.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiBerufserfahrungDetailViewModel
{
    public int? BerufserfahrungId { get; set; }
    public int AzubiId { get; set; }
    public int? JobArtId { get; set; }
    public string Branche { get; set; } = "";
    public string Taetigkeit { get; set; } = "";
    public DateTime? Von { get; set; }
    public DateTime? Bis { get; set; }
    public string VonBisText => $"{Von:d} - {Bis:d}";
}
