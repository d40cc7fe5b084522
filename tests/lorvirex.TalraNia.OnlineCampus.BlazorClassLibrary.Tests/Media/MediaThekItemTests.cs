/*
 * Renders one media-library item per kind of study material and checks it before and after it is
 * started. A video shows title, duration, poster and download link, and the poster gives way to a
 * video element on click. A Lernblitz plays in an iframe, and an audio item offers its MP3 and
 * plays in an audio element. A script shows in the PDF viewer, as a download link, or as a
 * missing-file alert, depending on DateiVorhanden and PdfBytes.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Studienmaterial;
using lorvirex.TalraNia.Models.Core.Enums;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Media;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Media;

public class MediaThekItemTests : CampusTestContext
{
    /// <summary>
    /// Every item gets the same poster path, which the video test expects as the card image source.
    /// </summary>
    private IRenderedComponent<MediaThekItem> RenderItem(StudienMaterialViewModel material) =>
        Render<MediaThekItem>(p => p.Add(x => x.Studienmaterial, material).Add(x => x.Poster, "img/poster.png"));

    [Fact]
    public void A_video_shows_poster_and_download_and_plays_on_click()
    {
        var cut = RenderItem(new StudienMaterialViewModel
        {
            DokumentenTyp = (int)DokumentPoolTypen.Video, Titel = "Statik im Alltag", Dauer = new TimeSpan(0, 4, 5),
            VirtualFilePathMP4 = "media/statik.mp4", SourcePathMP4 = "download/statik.mp4", SizeSuffixMP4 = "80 MB"
        });

        Assert.Contains("Statik im Alltag", cut.Find(".k-card-title").TextContent);
        // A Dauer of 0:04:05 must render with hours, as 00:04:05.
        Assert.Contains("00:04:05", cut.Find(".k-card-subtitle").TextContent);
        Assert.Equal("img/poster.png", cut.Find("img.k-card-image").GetAttribute("src"));
        var download = cut.Find("a[download]");
        // The link title puts SizeSuffixMP4 in brackets after "Download".
        Assert.Equal(("download/statik.mp4", "Download (80 MB)"), (download.GetAttribute("href"), download.GetAttribute("title")));

        // Clicks the element that wraps the poster; the player appears only after a re-render,
        // hence the wait.
        cut.Find("img.k-card-image").ParentElement!.Click();
        cut.WaitForAssertion(() => Assert.Equal("media/statik.mp4", cut.Find("video source").GetAttribute("src")));
        // Once playing, the poster image is no longer rendered.
        Assert.Empty(cut.FindAll("img.k-card-image"));
    }

    [Fact]
    public void A_lernblitz_plays_in_its_frame()
    {
        var cut = RenderItem(new StudienMaterialViewModel
        {
            DokumentenTyp = (int)DokumentPoolTypen.Lernblitz, Lernblitz = true, Titel = "Knoten", VirtualFilePathMP4 = "media/knoten.html"
        });

        cut.Find("span[title=Start]").Click();
        cut.WaitForAssertion(() => Assert.Equal("media/knoten.html", cut.Find("iframe").GetAttribute("src")));
        // No video element may be rendered for a Lernblitz.
        Assert.Empty(cut.FindAll("video"));
    }

    [Fact]
    public void An_audio_offers_the_mp3_download_and_plays_in_the_audio_player()
    {
        // This item is typed by the DokumentenTyp.MP3 constant rather than a DokumentPoolTypen
        // value, and only MP3 fields are filled.
        var cut = RenderItem(new StudienMaterialViewModel
        {
            DokumentenTyp = DokumentenTyp.MP3, Titel = "Statik zum Hören",
            VirtualFilePathMP3 = "media/statik.mp3", SourcePathMP3 = "download/statik.mp3", SizeSuffixMP3 = "8 MB"
        });

        var download = cut.Find("a[download]");
        Assert.Equal(("download/statik.mp3", "Download (8 MB)"), (download.GetAttribute("href"), download.GetAttribute("title")));
        cut.Find("span[title=Start]").Click();
        cut.WaitForAssertion(() => Assert.Equal("media/statik.mp3", cut.Find("audio source").GetAttribute("src")));
    }

    /// <summary>
    /// Cases: a file with bytes shows the viewer; a file without bytes gives a download link to
    /// VirtualFilePath; no file gives the alert.
    /// </summary>
    [Theory]
    [InlineData(true, true, ".k-pdf-viewer")]
    [InlineData(true, false, "a[href='skripte/statik.pdf'][download]")]
    [InlineData(false, false, "div.alert-danger")]
    public void A_script_shows_in_the_pdf_viewer_as_link_or_as_missing(bool vorhanden, bool mitBytes, string erwartet)
    {
        var cut = RenderItem(new StudienMaterialViewModel
        {
            DokumentenTyp = (int)DokumentPoolTypen.Skript, Titel = "Skript Statik", DateiVorhanden = vorhanden,
            VirtualFilePath = "skripte/statik.pdf", PdfBytes = mitBytes ? new byte[] { 37, 80, 68, 70 } : null
        });

        Assert.NotNull(cut.Find(erwartet));
        // The bytes must reach the browser as the second argument of the viewer's JS call, which
        // loose interop records.
        if (mitBytes) Assert.Equal(new byte[] { 37, 80, 68, 70 }, JSInterop.Invocations["telerikStandIn.showPdf"].Single().Arguments[1]);
    }
}
