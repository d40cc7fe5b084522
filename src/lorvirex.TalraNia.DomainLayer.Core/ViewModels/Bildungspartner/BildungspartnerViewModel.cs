/*
 * Flags for the areas available to a Bildungspartner contact, one flag per area. IsKontigentUser
 * and FreigabeJoborama are nullable and can therefore also be unset, unlike the other flags.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Bildungspartner;

public class BildungspartnerViewModel
{
    public int BildungspartnerKontaktId { get; set; }
    public bool HasAzubis { get; set; }
    public bool HasAusbildungsnachweise { get; set; }
    public bool HasPraxisberichte { get; set; }
    public bool HasAnsprechpartner { get; set; }
    public bool HasDokumente { get; set; }
    public bool HasAccountManagement { get; set; }
    public bool HasOffeneVertrage { get; set; }
    public bool HasAbgeschlosseneVertraege { get; set; }
    public bool? IsKontigentUser { get; set; }
    public bool? FreigabeJoborama { get; set; }
}
