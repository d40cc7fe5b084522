/*
 * Links an apprentice id to a postal-code area and a postal code; both the detail id and the area
 * id may be null.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiPlzGebieteDetailsViewModel
{
    public int? PlzGebietDetailId { get; set; }
    public int AzubiId { get; set; }
    public int? PlzGebietId { get; set; }
    public string PlzGebiet { get; set; } = "";
    public string PLZ { get; set; } = "";
}
