// Stand-in for Blazored.Video, written from the library's callers.
namespace Blazored.Video.Support;

/// <summary>The properties of the &lt;video&gt; element read when an event fires (those selected in VideoStateOptions).</summary>
public class VideoState
{
    public bool Paused { get; set; }
    public double Volume { get; set; }
    /// <summary>Playback position in seconds.</summary>
    public double CurrentTime { get; set; }
    /// <summary>Length in seconds.</summary>
    public double Duration { get; set; }
}

/// <summary>Selects which element properties an event reports.</summary>
public struct VideoStateOptions
{
    public bool Paused { get; set; }
    public bool Volume { get; set; }
    public bool CurrentTime { get; set; }
    public bool Duration { get; set; }
}

public enum VideoEvents
{
    Pause,
    Play,
    Ended,
    TimeUpdate,
    Progress,
    LoadedData
}
