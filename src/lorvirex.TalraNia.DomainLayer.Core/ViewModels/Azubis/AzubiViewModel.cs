/*
 * An Azubi's profile: contact data, a photo as raw bytes with its content type, application texts
 * and lists of detail entries.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiViewModel
{
    public int AzubiId { get; set; }
    public byte[]? Bild { get; set; }
    public string ContentType { get; set; } = "";
    public string Anrede { get; set; } = "";
    public string Vorname { get; set; } = "";
    public string Name { get; set; } = "";
    /// <summary>
    /// This value is computed on every read. An empty Vorname leaves a leading space, so Vorname ""
    /// and Name "Muster" give " Muster".
    /// </summary>
    public string VollerName => $"{Vorname} {Name}";
    public DateTime? GeburtsDatum { get; set; }
    public string EMail { get; set; } = "";
    public string Telefon { get; set; } = "";
    public int? KontaktartId { get; set; }
    public string Strasse { get; set; } = "";
    public string PLZ { get; set; } = "";
    public string Ort { get; set; } = "";
    public int? LandID { get; set; }
    public bool Deutschlandweit { get; set; }
    public string Berufserfahrung { get; set; } = "";
    public string Bewerbungstext { get; set; } = "";

    /// <summary>
    /// The detail lists start empty rather than null, so code can add to them or loop over them
    /// right away.
    /// </summary>
    public List<AzubiTaetigkeitDetailViewModel> TaetigkeitenDetails { get; set; } = new();
    public List<AzubiAusbildungDetailViewModel> AusbildungenDetails { get; set; } = new();
    public List<AzubiBerufserfahrungDetailViewModel> BerufserfahrungDetails { get; set; } = new();
    public List<AzubiPlzGebieteDetailsViewModel> PlzGebieteDetails { get; set; } = new();
    public List<AzubiUploadDetailViewModel> UploadDetails { get; set; } = new();
}
