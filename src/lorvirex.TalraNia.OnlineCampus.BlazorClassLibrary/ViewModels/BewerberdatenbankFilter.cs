/*
 * Three filter values, each nullable so a criterion can be left unset.
 */
namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

public class BewerberdatenbankFilter
{
    public string? Land { get; set; }
    public string? PLZ { get; set; }
    public int? Entfernung { get; set; }
}
