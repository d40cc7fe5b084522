/*
 * Maps a country id to its name, which is an empty string by default.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class LandViewModel
{
    public int LandId { get; set; }
    public string Land { get; set; } = "";
}
