/*
 * A generic list entry with a numeric id and a name that defaults to empty.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;

public class HochschulstatistikListBaseViewModel
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
}
