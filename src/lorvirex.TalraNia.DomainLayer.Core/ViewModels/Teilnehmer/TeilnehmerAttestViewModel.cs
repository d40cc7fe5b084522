/*
 * An empty model type; it declares no members.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

public class TeilnehmerAttestViewModel
{
}
