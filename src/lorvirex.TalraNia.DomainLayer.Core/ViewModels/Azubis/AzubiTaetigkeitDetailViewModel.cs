/*
 * Attaches an activity and a free-text note to an apprentice; the detail id and the activity id
 * are nullable.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiTaetigkeitDetailViewModel
{
    public int? TaetigkeitDetailId { get; set; }
    public int AzubiId { get; set; }
    public int? TaetigkeitId { get; set; }
    public string Anmerkung { get; set; } = "";
}
