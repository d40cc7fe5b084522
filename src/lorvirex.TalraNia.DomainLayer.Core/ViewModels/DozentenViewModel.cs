/*
 * A lecturer's profile as deserialized by DozentHttpClient: portrait bytes, display name,
 * function, description, career entries and flags for the lecturer's areas.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class DozentenViewModel
{
    public bool HasModule { get; set; }
    public bool HasVeranstaltungen { get; set; }
    public bool HasEinladungen { get; set; }
    public byte[]? Bild { get; set; }
    public string VollerName { get; set; } = "";
    public bool IsModulverantwortlicher { get; set; }
    public int AnredeId { get; set; }
    public string? Funktion { get; set; }
    public string? Beschreibung { get; set; }
    public List<Dozenten.DozentWerdegangViewModel> Werdegang { get; set; } = new();
}
