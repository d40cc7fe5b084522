/*
 * Declares a model class that has no members.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class TeilnehmerAnmeldungViewModel
{
}
