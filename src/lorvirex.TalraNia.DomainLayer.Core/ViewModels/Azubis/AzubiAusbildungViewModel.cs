/*
 * Maps a training course id to its display name, which defaults to empty.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiAusbildungViewModel
{
    public int AusbildungId { get; set; }
    public string Ausbildung { get; set; } = "";
}
