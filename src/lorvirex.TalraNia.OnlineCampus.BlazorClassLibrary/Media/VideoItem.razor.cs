/*
 * Wraps a Blazored.Video player and passes its play, pause, ended, progress and time-update states
 * on to the parent's callbacks, but only while TrackingEnabled is set. OnInitialized fills the
 * options map so that six events each ask for the paused state, volume, current time and duration
 * in their VideoState. When data has loaded, tracking is on and DokumentPosition is set, it calls
 * JavaScript to seek to that position.
 */
using Blazored.Video;
using Blazored.Video.Support;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Media;

public partial class VideoItem
{
    #region Parameter

    /// <summary>
    /// When false, every handler below does nothing, so no callbacks fire and no seek is made.
    /// </summary>
    [Parameter]
    public bool TrackingEnabled { get; set; }

    [Parameter, EditorRequired]
    public string? Source { get; set; }

    [Parameter]
    public EventCallback<VideoState> OnPlay { get; set; }

    [Parameter]
    public EventCallback<VideoState> OnPause { get; set; }

    [Parameter]
    public EventCallback<VideoState> OnEnded { get; set; }

    [Parameter]
    public EventCallback<VideoState> OnProgressChanged { get; set; }

    [Parameter]
    public EventCallback<VideoState> OnTimeUpdated { get; set; }

    /// <summary>
    /// Position to seek to once the video's data has loaded; null skips the seek.
    /// </summary>
    [Parameter]
    public TimeSpan? DokumentPosition { get; set; }

    [Parameter]
    public string? Poster { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    #endregion

    public BlazoredVideo VideoControl { get; set; }
    private Dictionary<VideoEvents, VideoStateOptions> options = new Dictionary<VideoEvents, VideoStateOptions>();

    protected override void OnInitialized()
    {
        // One shared instance is stored for all six events, so a change to it affects each of
        // them.
        var videoStateOptions = new VideoStateOptions
        {
            Paused = true,
            Volume = true,
            CurrentTime = true,
            Duration = true
        };

        options[VideoEvents.Pause] = videoStateOptions;
        options[VideoEvents.Play] = videoStateOptions;
        options[VideoEvents.Ended] = videoStateOptions;
        options[VideoEvents.TimeUpdate] = videoStateOptions;
        options[VideoEvents.Progress] = videoStateOptions;
        options[VideoEvents.LoadedData] = videoStateOptions;

        base.OnInitialized();
    }

    /// <summary>
    /// Because these handlers are async void, their caller cannot await them, and an exception from
    /// the callback does not reach that caller.
    /// </summary>
    private async void OnPlayHandler(VideoState state)
    {
        if (TrackingEnabled)
        {
            await OnPlay.InvokeAsync(state);
        }
    }

    private async void OnTimeUpdatedHandler(VideoState state)
    {
        if (TrackingEnabled)
        {
            await OnTimeUpdated.InvokeAsync(state);
        }
    }

    private async void OnPauseHandler(VideoState state)
    {
        if (TrackingEnabled)
        {
            await OnPause.InvokeAsync(state);
        }
    }

    private async void OnEndedHandler(VideoState state)
    {
        if (TrackingEnabled)
        {
            await OnEnded.InvokeAsync(state);
        }
    }

    private async void OnProgressChangedHandler(VideoState state)
    {
        if (TrackingEnabled)
        {
            await OnProgressChanged.InvokeAsync(state);
        }
    }

    private async void OnLoadedDataHandler(VideoState state)
    {
        if (TrackingEnabled)
        {
            if (DokumentPosition is not null)
            {
                // TotalSeconds is passed with its fraction, so a position of 1:30 is sent as 90.
                await JSRuntime.InvokeVoidAsync("VideoTimeChange", "video1", DokumentPosition.Value.TotalSeconds);
            }
        }
    }
}
