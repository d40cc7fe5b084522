/*
 * Maps a postal-code area id to its name, which defaults to empty.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiPlzGebieteViewModel
{
    public int PlzGebietId { get; set; }
    public string PlzGebiet { get; set; } = "";
}
