/*
 * Tests the hand-in Upload component. The chosen file is sent through the JS upload call, which
 * returns the stored path. Abgeben stays disabled until a file of an accepted type has been
 * uploaded and the declaration checkbox is ticked. Clicking it then raises OnUploadSubmitted with
 * the original file name and the returned path.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Dokumente;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.AspNetCore.Components.Forms;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Dokumente;

public class UploadTests : CampusTestContext
{
    private const string UploadUrl = "https://campus.example/api/hausarbeit/upload";
    /// <summary>
    /// Collects each submission so tests can assert exactly one, or none.
    /// </summary>
    private readonly List<TeilnehmerUploadViewModel> abgegeben = new();

    public UploadTests()
    {
        // the browser posts the file to SaveUrl and answers with the stored path
        JSInterop.Setup<string?>("telerikStandIn.upload", _ => true).SetResult("uploads/2027/hausarbeit.docx");
    }

    private IRenderedComponent<Upload> RenderUpload() => Render<Upload>(p => p
        .Add(x => x.UploadUrl, UploadUrl)
        .Add(x => x.OnUploadSubmitted, (TeilnehmerUploadViewModel m) => abgegeben.Add(m)));

    /// <summary>
    /// The file content is fixed; only the name matters, because its extension decides whether the
    /// file is accepted.
    /// </summary>
    private static void Hochladen(IRenderedComponent<Upload> cut, string fileName) =>
        cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("Text der Hausarbeit", fileName));

    private static void Erklaeren(IRenderedComponent<Upload> cut) =>
        cut.Find("#cbEigenstaendingkeitsErklaerung").Change(true);

    private static AngleSharp.Dom.IElement Abgeben(IRenderedComponent<Upload> cut) =>
        cut.FindAll("button").Single(b => b.TextContent.Contains("Abgeben"));

    [Fact]
    public void Uploaded_file_with_declaration_is_submitted_with_name_and_stored_path()
    {
        var cut = RenderUpload();

        Hochladen(cut, "hausarbeit.docx");
        Erklaeren(cut);
        Abgeben(cut).Click();

        Assert.Equal(UploadUrl, JSInterop.Invocations["telerikStandIn.upload"].Single().Arguments[1]);
        var upload = Assert.Single(abgegeben);
        // FileName comes from the chosen file and FilePath from the value the JS call returned.
        Assert.Equal(("hausarbeit.docx", "uploads/2027/hausarbeit.docx"), (upload.FileName, upload.FilePath));
    }

    [Theory]
    [InlineData(false, "hausarbeit.docx")]   // declaration not ticked
    [InlineData(true, null)]                 // nothing uploaded
    [InlineData(true, "hausarbeit.pdf")]     // type not allowed: not uploaded
    public void Abgeben_stays_disabled_without_declaration_and_uploaded_file(bool erklaert, string? datei)
    {
        // Each case leaves out one precondition, so the button must stay disabled.
        var cut = RenderUpload();

        if (datei != null) Hochladen(cut, datei);
        if (erklaert) Erklaeren(cut);

        Assert.True(Abgeben(cut).HasAttribute("disabled"));
    }

    [Fact]
    public void Removing_the_uploaded_file_disables_Abgeben_again()
    {
        var cut = RenderUpload();
        // An .rtf file is accepted, so with the declaration ticked the button becomes enabled.
        Hochladen(cut, "hausarbeit.rtf");
        Erklaeren(cut);
        Assert.False(Abgeben(cut).HasAttribute("disabled"));

        // Removing the file through its remove button withdraws the upload and disables Abgeben
        // again.
        cut.Find(".k-file-remove").Click();

        Assert.True(Abgeben(cut).HasAttribute("disabled"));
    }
}
