/*
 * Describes one upload of an apprentice; every field except the apprentice id is nullable,
 * including the title and the file name.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;

public class AzubiUploadDetailViewModel
{
    public int? UploadId { get; set; }
    public int AzubiId { get; set; }
    public int? UploadTypId { get; set; }
    public string? Titel { get; set; }
    public string? FileName { get; set; }
}
