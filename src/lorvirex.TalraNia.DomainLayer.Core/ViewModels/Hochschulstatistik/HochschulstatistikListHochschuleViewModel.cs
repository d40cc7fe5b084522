/*
 * Carries only a university's name, with no id; the name is an empty string by default.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;

public class HochschulstatistikListHochschuleViewModel
{
    public string Hochschulname { get; set; } = "";
}
