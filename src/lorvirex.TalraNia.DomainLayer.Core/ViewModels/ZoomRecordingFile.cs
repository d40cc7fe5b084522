/*
 * Describes one recording file: file type, size as text, start and end times, and play and
 * download addresses.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class ZoomRecordingFile
{
    public string DateiTyp { get; set; } = "";
    public string fileSizeInMB { get; set; } = "";
    public DateTime recording_start { get; set; }
    public DateTime recording_end { get; set; }
    public string play_url { get; set; } = "";
    public string download_url { get; set; } = "";
}
