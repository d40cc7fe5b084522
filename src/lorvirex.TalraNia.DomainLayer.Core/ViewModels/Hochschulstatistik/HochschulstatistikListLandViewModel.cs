/*
 * Id and name of one Land entry in the university statistics lists.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;

public class HochschulstatistikListLandViewModel
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
}
