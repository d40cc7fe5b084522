/*
 * Carries a date's id together with one preformatted place-and-time text.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;

public class TerminViewModel
{
    public int Id { get; set; }
    public string OrtUhrzeit { get; set; } = "";
}
