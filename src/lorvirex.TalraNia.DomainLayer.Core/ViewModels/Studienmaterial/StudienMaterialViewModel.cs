/*
 * One study-material item with media fields like those of ModulDokumenteViewModel, though it does
 * not inherit from that class. Unlike that class, it also carries an MP3 source path and an MP3
 * size suffix.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Studienmaterial;

public class StudienMaterialViewModel
{
    public int DokumentenTyp { get; set; }
    public string Titel { get; set; } = "";
    public TimeSpan? Dauer { get; set; }
    public bool Lernblitz { get; set; }
    public bool DateiVorhanden { get; set; }
    public string? VirtualFilePath { get; set; }
    public string? VirtualFilePathMP3 { get; set; }
    public string? VirtualFilePathMP4 { get; set; }
    public string? VirtualFilePathPoster { get; set; }
    public string? SourcePathMP3 { get; set; }
    public string? SourcePathMP4 { get; set; }
    public string SizeSuffixMP3 { get; set; } = "";
    public string SizeSuffixMP4 { get; set; } = "";
    public byte[]? PdfBytes { get; set; }
}
