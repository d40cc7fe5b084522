// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Telerik.Blazor.Components;

/// <summary>
/// After the first render, telerikStandIn.matchMedia(dotnetRef, Media) evaluates window.matchMedia and calls
/// <see cref="OnMediaChange"/> once and on every change, which raises OnChange(matches). Renders nothing.
/// </summary>
public class TelerikMediaQuery : ComponentBase, IAsyncDisposable
{
    [Inject] private IJSRuntime JS { get; set; } = default!;

    [Parameter] public string? Media { get; set; }
    [Parameter] public EventCallback<bool> OnChange { get; set; }

    private DotNetObjectReference<TelerikMediaQuery>? selfRef;
    private string? listeningTo;
    private int? listenerId;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (string.IsNullOrWhiteSpace(Media) || Media == listeningTo) return;

        await StopAsync();
        selfRef ??= DotNetObjectReference.Create(this);
        listeningTo = Media;
        listenerId = await JS.InvokeAsync<int>("telerikStandIn.matchMedia", selfRef, Media);
    }

    /// <summary>Called from telerikStandIn.matchMedia with the current result of the media query.</summary>
    [JSInvokable]
    public Task OnMediaChange(bool matches) => OnChange.InvokeAsync(matches);

    private async Task StopAsync()
    {
        if (listenerId is not int id) return;
        listenerId = null;
        await JS.InvokeVoidAsync("telerikStandIn.unmatchMedia", id);
    }

    public async ValueTask DisposeAsync()
    {
        try { await StopAsync(); }
        catch (JSDisconnectedException) { }
        catch (TaskCanceledException) { }
        selfRef?.Dispose();
    }
}
