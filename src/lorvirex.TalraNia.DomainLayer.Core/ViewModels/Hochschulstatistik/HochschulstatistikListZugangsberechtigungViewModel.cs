/*
 * An entrance qualification entry: the exam id, an optional exam name and the qualification's own
 * name.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;

public class HochschulstatistikListZugangsberechtigungViewModel
{
    public int PruefungID { get; set; }
    public string? PruefungName { get; set; }
    public string Name { get; set; } = "";
}
