/*
 * Hosts an online editor in a full-height iframe and lets page script report back when the
 * document is handed in. On initialization the component registers a .NET object reference with
 * the JavaScript function GLOBAL.SetDotnetReference. Script can then call CloseEditor, which
 * raises OnDokumentEingereicht on the component's dispatcher. Dispose releases the reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Dokumente;

public class OnlineEditor : ComponentBase, IDisposable
{
    #region Properties

    [Parameter]
    [EditorRequired]
    public string OnlineEditorUrl { get; set; }
    [Parameter]
    public EventCallback OnDokumentEingereicht { get; set; }
    #endregion
    #region Private Properties

    [Inject] private IJSRuntime jsRuntime { get; set; }
    /// <summary>
    /// Created in OnInitializedAsync and kept so Dispose can release it; it stays null if
    /// initialization never ran.
    /// </summary>
    private DotNetObjectReference<OnlineEditor> objref;
    #endregion
    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "position-relative h-100");

        builder.OpenElement(2, "iframe");
        builder.AddAttribute(3, "class", "h-100 w-100");
        builder.AddAttribute(4, "width", "560");
        builder.AddAttribute(5, "height", "315");
        // The iframe shows whatever URL the parent passes in.
        builder.AddAttribute(6, "src", OnlineEditorUrl);
        builder.AddAttribute(7, "frameborder", "0");
        builder.CloseElement();

        builder.CloseElement();
    }
    #endregion
    #region Methods

    /// <summary>
    /// OnInitAsync: call SetDotNetReference for JS
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        objref = DotNetObjectReference.Create(this);
        await jsRuntime.InvokeVoidAsync("GLOBAL.SetDotnetReference", objref);
    }
    /// <summary>
    /// OnCloseEditorHandler
    /// </summary>
    [JSInvokable]
    public Task CloseEditor()
    {
        // JavaScript calls this outside the render context, so InvokeAsync moves the parent
        // notification onto the component's dispatcher.
        return InvokeAsync(async () => await OnDokumentEingereicht.InvokeAsync());
    }

    public void Dispose() => objref?.Dispose();
    #endregion
}
