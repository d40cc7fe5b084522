/*
 * Name of one file that a participant uploads for an Aktion.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;

public class AktionUploadViewModel
{
    public string filename { get; set; } = "";
}
