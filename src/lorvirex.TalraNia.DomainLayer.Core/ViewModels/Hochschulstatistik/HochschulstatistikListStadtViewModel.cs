/*
 * Id and name of a city, plus an optional city type that may be null.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;

public class HochschulstatistikListStadtViewModel
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string? Stadtart { get; set; }
}
