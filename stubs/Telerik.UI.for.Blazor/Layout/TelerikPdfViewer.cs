// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>
/// Shows the Data bytes in an &lt;iframe&gt; (telerikStandIn.showPdf turns them into a blob URL) and follows changes of Data.
/// The toolbar's download tool raises OnDownload (handlers set FileName), then downloads the bytes (telerikStandIn.downloadFile).
/// Zoom and EnableLoaderContainer are accepted and not used.
/// </summary>
public class TelerikPdfViewer : ComponentBase
{
    [Inject] private IJSRuntime JS { get; set; } = default!;

    [Parameter] public byte[]? Data { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Height { get; set; }
    [Parameter] public bool EnableLoaderContainer { get; set; }
    [Parameter] public decimal Zoom { get; set; } = 1.25m;
    [Parameter] public EventCallback<PdfViewerOpenEventArgs> OnOpen { get; set; }
    [Parameter] public EventCallback<PdfViewerDownloadEventArgs> OnDownload { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    private ElementReference frame;
    private byte[]? shownData;
    private bool shownOnce;

    internal bool HasData => Data is { Length: > 0 };

    internal async Task DownloadAsync()
    {
        if (!HasData) return;
        var args = new PdfViewerDownloadEventArgs { FileName = "Document" };
        await OnDownload.InvokeAsync(args);
        var name = string.IsNullOrWhiteSpace(args.FileName) ? "Document" : args.FileName;
        if (!name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)) name += ".pdf";
        await JS.InvokeVoidAsync("telerikStandIn.downloadFile", name, "application/pdf", Data);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (shownOnce && ReferenceEquals(shownData, Data)) return;
        var first = !shownOnce;
        shownOnce = true;
        shownData = Data;
        if (first && !HasData) return; // nothing to show yet
        await JS.InvokeVoidAsync("telerikStandIn.showPdf", frame, HasData ? Data : null);
        if (HasData) await OnOpen.InvokeAsync(new PdfViewerOpenEventArgs());
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-pdf-viewer");
        builder.AddAttribute(2, "style", Css.Style(("display", "flex"), ("flex-direction", "column"), ("width", Width), ("height", Height)));

        builder.OpenComponent<CascadingValue<TelerikPdfViewer>>(3);
        builder.AddComponentParameter(4, "Value", this);
        builder.AddComponentParameter(5, "IsFixed", true);
        builder.AddComponentParameter(6, "ChildContent", ChildContent);
        builder.CloseComponent();

        builder.OpenElement(7, "iframe");
        builder.AddAttribute(8, "class", "k-pdf-viewer-canvas");
        builder.AddAttribute(9, "title", "PDF");
        builder.AddAttribute(10, "style", "flex:1;width:100%;border:0");
        builder.AddElementReferenceCapture(11, r => frame = r);
        builder.CloseElement();

        builder.CloseElement();
    }
}

/// <summary>The viewer's toolbar; holds the PdfViewerToolBar… tools.</summary>
public class PdfViewerToolBar : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-toolbar");
        builder.AddAttribute(2, "role", "toolbar");
        builder.AddAttribute(3, "style", "display:flex;align-items:center");
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}

/// <summary>Download button: raises the viewer's OnDownload, then downloads the document.</summary>
public class PdfViewerToolBarDownloadTool : ComponentBase
{
    [CascadingParameter] private TelerikPdfViewer? Viewer { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", "k-button k-pdf-viewer-download");
        builder.AddAttribute(3, "title", "Download");
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Viewer?.DownloadAsync() ?? Task.CompletedTask));
        builder.AddContent(5, "Download");
        builder.CloseElement();
    }
}

/// <summary>Accepted; the browser's own PDF view offers printing.</summary>
public class PdfViewerToolBarPrintTool : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder) { }
}

/// <summary>Accepted; the browser's own PDF view offers search.</summary>
public class PdfViewerToolBarSearchTool : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder) { }
}

/// <summary>Accepted; the browser's own PDF view offers paging.</summary>
public class PdfViewerToolBarPagerTool : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder) { }
}

/// <summary>Accepted; the browser's own PDF view offers selection.</summary>
public class PdfViewerToolBarSelectionTool : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder) { }
}

/// <summary>Accepted; the browser's own PDF view offers zoom.</summary>
public class PdfViewerToolBarZoomTool : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder) { }
}

public class PdfViewerToolBarSpacer : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "k-spacer");
        builder.AddAttribute(2, "style", "flex:1");
        builder.CloseElement();
    }
}

public class PdfViewerOpenEventArgs
{
}

public class PdfViewerDownloadEventArgs
{
    /// <summary>Name of the downloaded file; ".pdf" is appended when missing.</summary>
    public string? FileName { get; set; }
}

public class PdfViewerErrorEventArgs
{
    public string? Message { get; set; }
}
