// Stand-in for Blazored.Video, written from the library's callers.
// Renders a plain <video>; after the first render it asks wwwroot/blazored-video.js to listen for the
// events that have a callback and to report them to OnVideoEvent.
using Blazored.Video.Support;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Blazored.Video;

public class BlazoredVideo : ComponentBase, IAsyncDisposable
{
    [Inject] private IJSRuntime JS { get; set; } = default!;

    [Parameter] public EventCallback<VideoState> TimeUpdateEvent { get; set; }
    [Parameter] public EventCallback<VideoState> PlayEvent { get; set; }
    [Parameter] public EventCallback<VideoState> PauseEvent { get; set; }
    [Parameter] public EventCallback<VideoState> EndedEvent { get; set; }
    [Parameter] public EventCallback<VideoState> ProgressEvent { get; set; }
    [Parameter] public EventCallback<VideoState> LoadedDataEvent { get; set; }

    /// <summary>Which element properties each event reports; an event without an entry reports all four.</summary>
    [Parameter] public Dictionary<VideoEvents, VideoStateOptions>? VideoEventOptions { get; set; }

    /// <summary>Attributes for the &lt;video&gt; element (id, class, controls, poster, autoplay, …).</summary>
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object>? Attributes { get; set; }

    [Parameter] public RenderFragment? ChildContent { get; set; }

    private ElementReference video;
    private DotNetObjectReference<BlazoredVideo>? selfRef;
    private bool registered;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "video");
        builder.AddMultipleAttributes(1, Attributes);
        builder.AddElementReferenceCapture(2, r => video = r);
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }

    private EventCallback<VideoState> CallbackFor(VideoEvents e) => e switch
    {
        VideoEvents.Pause => PauseEvent,
        VideoEvents.Play => PlayEvent,
        VideoEvents.Ended => EndedEvent,
        VideoEvents.TimeUpdate => TimeUpdateEvent,
        VideoEvents.Progress => ProgressEvent,
        VideoEvents.LoadedData => LoadedDataEvent,
        _ => default
    };

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender) return;

        var events = Enum.GetValues<VideoEvents>()
            .Where(e => CallbackFor(e).HasDelegate)
            .Select(e =>
            {
                var all = VideoEventOptions is null || !VideoEventOptions.TryGetValue(e, out var o);
                var opt = all ? default : VideoEventOptions![e];
                return new VideoEventRegistration(
                    e.ToString().ToLowerInvariant(), // DOM event names: play, pause, ended, timeupdate, progress, loadeddata
                    all || opt.Paused, all || opt.Volume, all || opt.CurrentTime, all || opt.Duration);
            })
            .ToArray();
        if (events.Length == 0) return;

        selfRef = DotNetObjectReference.Create(this);
        await JS.InvokeVoidAsync("blazoredVideoStandIn.register", selfRef, video, events);
        registered = true;
    }

    /// <summary>Called from blazored-video.js with the DOM event name (lower case) and the element's state.</summary>
    [JSInvokable]
    public Task OnVideoEvent(string eventName, VideoState state)
    {
        foreach (var e in Enum.GetValues<VideoEvents>())
        {
            if (string.Equals(e.ToString(), eventName, StringComparison.OrdinalIgnoreCase))
                return CallbackFor(e).InvokeAsync(state);
        }
        return Task.CompletedTask;
    }

    public async ValueTask DisposeAsync()
    {
        if (registered)
        {
            try { await JS.InvokeVoidAsync("blazoredVideoStandIn.unregister", video); }
            catch (JSDisconnectedException) { }
            catch (TaskCanceledException) { }
        }
        selfRef?.Dispose();
    }

    private sealed record VideoEventRegistration(string Name, bool Paused, bool Volume, bool CurrentTime, bool Duration);
}
