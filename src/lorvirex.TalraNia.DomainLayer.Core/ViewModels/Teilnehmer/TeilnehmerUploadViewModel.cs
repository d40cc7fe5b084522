/*
 * Holds the name and server path of one uploaded file.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

public class TeilnehmerUploadViewModel
{
    public string? FileName { get; set; }
    public string? FilePath { get; set; }
}
