// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>
/// Shown by Show(), hidden by Hide() (both synchronous and idempotent) or by a click outside it and outside the anchor.
/// While shown, telerikStandIn.positionPopover places it below the element matched by AnchorSelector, and
/// telerikStandIn.addOutsideClick reports outside clicks to <see cref="OnOutsideClick"/>.
/// ShowOn does not toggle it: the library's anchors call Show() themselves.
/// AnimationType, Collision, Position and ShowCallout are accepted and not used.
/// </summary>
public class TelerikPopover : ComponentBase, IAsyncDisposable
{
    [Inject] private IJSRuntime JS { get; set; } = default!;

    [Parameter] public string? AnchorSelector { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public AnimationType AnimationType { get; set; }
    [Parameter] public PopoverCollision Collision { get; set; }
    [Parameter] public double Offset { get; set; }
    [Parameter] public PopoverPosition Position { get; set; }
    [Parameter] public bool ShowCallout { get; set; }
    [Parameter] public PopoverShowOn? ShowOn { get; set; }
    [Parameter] public RenderFragment? PopoverContent { get; set; }
    [Parameter] public RenderFragment? PopoverActions { get; set; }

    private bool visible;
    private bool listening;
    private int? outsideClickId;
    private ElementReference element;
    private DotNetObjectReference<TelerikPopover>? selfRef;

    public void Show()
    {
        if (visible) return;
        visible = true;
        _ = InvokeAsync(StateHasChanged);
    }

    public void Hide()
    {
        if (!visible) return;
        visible = false;
        _ = InvokeAsync(StateHasChanged);
    }

    /// <summary>Called from telerikStandIn.addOutsideClick.</summary>
    [JSInvokable]
    public void OnOutsideClick() => Hide();

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (visible)
        {
            await JS.InvokeVoidAsync("telerikStandIn.positionPopover", element, AnchorSelector, Offset);
            if (!listening)
            {
                listening = true;
                selfRef ??= DotNetObjectReference.Create(this);
                outsideClickId = await JS.InvokeAsync<int>("telerikStandIn.addOutsideClick", selfRef, element, AnchorSelector);
            }
        }
        else if (listening)
        {
            await StopListeningAsync();
        }
    }

    private async Task StopListeningAsync()
    {
        listening = false;
        if (outsideClickId is int id)
        {
            outsideClickId = null;
            await JS.InvokeVoidAsync("telerikStandIn.removeOutsideClick", id);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!visible) return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-popover k-popup");
        builder.AddAttribute(2, "role", "dialog");
        builder.AddAttribute(3, "style", Css.Style(("position", "absolute"), ("z-index", "10002"), ("background", "#fff"), ("width", Width)));
        builder.AddElementReferenceCapture(4, r => element = r);

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "k-popover-inner k-popover-body");
        builder.AddContent(7, PopoverContent);
        builder.CloseElement();

        if (PopoverActions is not null)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "k-popover-actions k-actions");
            builder.AddContent(10, PopoverActions);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    public async ValueTask DisposeAsync()
    {
        try { await StopListeningAsync(); }
        catch (JSDisconnectedException) { }
        catch (TaskCanceledException) { }
        selfRef?.Dispose();
    }
}
