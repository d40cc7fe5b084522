/*
 * Checks that PdfViewer hands the given bytes to the JS side for display. Its download button must
 * call the download function with the file name chosen by the OnDownload handler and the same byte
 * array.
 */
using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Shared;

public class PdfViewerTests : CampusTestContext
{
    [Fact]
    public void Shows_the_given_bytes_and_downloads_them_under_the_callers_file_name()
    {
        // A short byte array. The test compares it only by reference.
        var pdf = new byte[] { 0x25, 0x50, 0x44, 0x46 };
        var cut = Render<PdfViewer>(p => p
            .Add(x => x.FileData, pdf)
            .Add(x => x.OnDownload, (PdfViewerDownloadEventArgs e) => e.FileName = "Skript Marketing"));

        // Assert.Same requires the very array instance passed as FileData to reach the showPdf
        // call, not a copy.
        Assert.Same(pdf, JSInterop.Invocations["telerikStandIn.showPdf"].Single().Arguments[1]);

        cut.Find("button.k-pdf-viewer-download").Click();

        var download = JSInterop.Invocations["telerikStandIn.downloadFile"].Single().Arguments;
        // The handler sets "Skript Marketing", and the download name is that string with ".pdf"
        // appended.
        Assert.Equal("Skript Marketing.pdf", download[0]);
        Assert.Same(pdf, download[2]);
    }
}
