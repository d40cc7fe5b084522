/*
 * Holds only the name of a subject of study, which is empty by default.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;

public class HochschulstatistikListStudienfachViewModel
{
    public string Name { get; set; } = "";
}
