/*
 * A module document with flags for which files exist, paths for its media variants, its download
 * state and its playback position.
 */
using lorvirex.TalraNia.DomainLayer.Core.Enums;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class ModulDokumenteViewModel : DokumenteViewModel
{
    public int ModulDokumentId { get; set; }
    public DateTime DatumVon { get; set; }
    public bool DateiVorhanden { get; set; }
    public bool DateiVorhandenMP3 { get; set; }
    public bool DateiVorhandenMP4 { get; set; }
    public string DateigroeßeInMB { get; set; } = "";
    public string DateigroeßeMP4InMB { get; set; } = "";
    public bool Lernblitz { get; set; }
    public LernblitzTyp LernBlitzTyp { get; set; }
    public string? VirtualFilePath { get; set; }
    public string? VirtualFilePathMP4 { get; set; }
    public string? VirtualFilePathMP3 { get; set; }
    public string? VirtualFilePathPoster { get; set; }
    public string? SourcePathMP4 { get; set; }
    public string SizeSuffixMP4 { get; set; } = "";
    public byte[]? PdfBytes { get; set; }
    public TimeSpan? Dauer { get; set; }
    public bool IsDownloading { get; set; }
    public bool Downloaded { get; set; }
    public TimeSpan? DokumentPosition { get; set; }

    /// <summary>
    /// Divides position seconds times 100 by duration seconds and caps the result at 100. The
    /// result is 0 when Dauer is missing or zero, or when no position is set. For example, Dauer 10
    /// min and position 2.5 min give 25.
    /// </summary>
    public double ProzentGesehen =>
        Dauer is { TotalSeconds: > 0 } dauer && DokumentPosition is { } position
            ? Math.Min(100, position.TotalSeconds * 100 / dauer.TotalSeconds)
            : 0;

    /// <summary>
    /// Path.GetFileName returns null for a null path, so this value is null when no MP4 path is
    /// set.
    /// </summary>
    public string? FileNameFromVirtualFilePathMP4 => Path.GetFileName(VirtualFilePathMP4);
}
