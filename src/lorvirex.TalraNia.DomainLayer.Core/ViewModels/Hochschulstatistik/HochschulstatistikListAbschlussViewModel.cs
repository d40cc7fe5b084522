/*
 * A row describing a degree by its kind, its name and its form of study, all plain strings.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;

public class HochschulstatistikListAbschlussViewModel
{
    public string Abschlussart { get; set; } = "";
    public string Abschluss { get; set; } = "";
    public string Studiumsart { get; set; } = "";
}
