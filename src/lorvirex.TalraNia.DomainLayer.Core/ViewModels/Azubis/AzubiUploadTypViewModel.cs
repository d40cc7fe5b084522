/*
 * Maps an upload type id to its label, which is empty unless set.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiUploadTypViewModel
{
    public int UploadTypId { get; set; }
    public string Bezeichnung { get; set; } = "";
}
