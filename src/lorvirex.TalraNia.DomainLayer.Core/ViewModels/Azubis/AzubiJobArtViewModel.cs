/*
 * Maps a job type id to its display name, which defaults to empty.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiJobArtViewModel
{
    public int JobartId { get; set; }
    public string Jobart { get; set; } = "";
}
