/*
 * Maps a contact type id to its label, which is an empty string by default.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class KontaktartViewModel
{
    public int KontaktartId { get; set; }
    public string Bezeichnung { get; set; } = "";
}
