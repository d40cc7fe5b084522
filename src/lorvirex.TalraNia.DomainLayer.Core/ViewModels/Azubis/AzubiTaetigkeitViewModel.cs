/*
 * Maps an activity id to its label, which defaults to an empty string.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiTaetigkeitViewModel
{
    public int TaetigkeitId { get; set; }
    public string Bezeichnung { get; set; } = "";
}
