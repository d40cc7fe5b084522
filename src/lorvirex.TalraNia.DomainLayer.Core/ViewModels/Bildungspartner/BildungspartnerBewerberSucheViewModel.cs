/*
 * A Bildungspartner contact's search for applicants by postal code and course of study.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Bildungspartner;

public class BildungspartnerBewerberSucheViewModel
{
    public int Id { get; set; }
    public int BildungspartnerId { get; set; }
    public int BildungspartnerKontaktId { get; set; }
    public string Plz { get; set; } = "";
    public string STUDGANGKEY { get; set; } = "";
    public string Studiengang { get; set; } = "";
}
