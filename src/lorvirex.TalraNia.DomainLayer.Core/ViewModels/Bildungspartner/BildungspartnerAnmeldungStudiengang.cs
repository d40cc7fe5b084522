/*
 * Pairs a degree course key with its title; both are empty by default.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Bildungspartner;

public class BildungspartnerAnmeldungStudiengang
{
    public string StudiengangKey { get; set; } = "";
    public string Titel { get; set; } = "";
}
