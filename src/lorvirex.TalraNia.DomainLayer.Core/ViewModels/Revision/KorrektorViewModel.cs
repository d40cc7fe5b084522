/*
 * An empty model type; it declares no members.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Revision;

public class KorrektorViewModel
{
}
