/*
 * Tests the module's material list. Dok builds a document whose availability follows from whether
 * a file name is given, with a start date offset from today. RenderListe adds a detail callback
 * that records each request and supplies bytes when asked. The tests cover a PDF in the viewer, a
 * WBT as an external link, a future start date, other files downloaded through JS, a Lernblitz in
 * a window, and a missing file.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Modul;

public class MaterialListeTests : CampusTestContext
{
    private readonly List<ModulDokumenteViewModel> angefragt = new();

    /// <summary>
    /// DateiVorhanden follows datei, so null makes the document unavailable; by default the start
    /// date is yesterday.
    /// </summary>
    private static ModulDokumenteViewModel Dok(string titel, int typ, string? datei, int abInTagen = -1) => new()
    {
        Titel = titel, DokumentenTyp = typ, Dateiname = datei, DateiVorhanden = datei != null, DatumVon = DateTime.Today.AddDays(abInTagen)
    };

    private IRenderedComponent<MaterialListe> RenderListe(params ModulDokumenteViewModel[] material) =>
        Render<MaterialListe>(p => p
            .Add(x => x.ModulMaterial, material.ToList())
            .Add(x => x.GetDokumentDetails, (ModulDokumenteViewModel d) =>
            {
                angefragt.Add(d);
                if (d.LoadPdfBytes) d.PdfBytes = new byte[] { 37, 80, 68, 70 };
            }));

    /// <summary>
    /// Finds the row by its title; Single fails if the title appears in more than one row.
    /// </summary>
    private static AngleSharp.Dom.IElement Zeile(IRenderedComponent<MaterialListe> cut, string titel) =>
        cut.FindAll("tbody tr").Single(tr => tr.TextContent.Contains(titel));

    [Fact]
    public void A_pdf_opens_in_the_viewer_a_WBT_as_link_and_future_material_says_verfuegbar_ab()
    {
        var spaeter = Dok("Klausurvorbereitung", 7, "vorbereitung.pdf", abInTagen: 5);
        var cut = RenderListe(Dok("Skript", 7, "skript.pdf"), Dok("Lastannahmen", 11, "https://lms.test/wbt"), spaeter);

        Assert.Equal(3, angefragt.Count);
        var wbt = Zeile(cut, "Lastannahmen").QuerySelector("a")!;
        // For type 11 the full Dateiname becomes the href, opened in a new tab.
        Assert.Equal(("https://lms.test/wbt", "_blank"), (wbt.GetAttribute("href"), wbt.GetAttribute("target")));
        // A start five days ahead shows the date in dd.MM.yyyy instead of a link.
        Assert.NotNull(Zeile(cut, "Klausurvorbereitung").QuerySelector($"i[title='Das Material ist verfügbar ab {spaeter.DatumVon:dd.MM.yyyy}']"));

        Zeile(cut, "Skript").QuerySelector("a")!.Click();
        // Checked before any wait, so LoadPdfBytes must already be set when the click's detail
        // request is recorded.
        Assert.True(angefragt.Last().LoadPdfBytes);
        // The window and the JS call follow a re-render, hence the wait.
        cut.WaitForAssertion(() =>
        {
            Assert.Equal("Skript", cut.Find(".k-window-title").TextContent.Trim());
            Assert.Equal(new byte[] { 37, 80, 68, 70 }, JSInterop.Invocations["telerikStandIn.showPdf"].Last().Arguments[1]);
        });
    }

    [Fact]
    public void Other_documents_download_as_file_and_a_Lernblitz_webcast_opens_in_a_window()
    {
        var lernblitz = Dok("Knoten kurz", 19, "knoten.html");
        (lernblitz.Lernblitz, lernblitz.LernBlitzTyp, lernblitz.VirtualFilePathMP4) = (true, LernblitzTyp.MP4, "media/knoten.mp4");
        var cut = RenderListe(Dok("Vorlage", 5, "vorlage.docx"), lernblitz);

        Zeile(cut, "Vorlage").QuerySelector("a")!.Click();
        // The type 5 document goes to the JS stream download with its Dateiname as the first
        // argument, and no viewer opens.
        Assert.Equal("vorlage.docx", JSInterop.Invocations["downloadFileFromStream"].Single().Arguments[0]);
        Assert.Empty(cut.FindAll(".k-pdf-viewer"));

        // The Lernblitz row opens through its div, and the window's iframe uses VirtualFilePathMP4
        // rather than Dateiname.
        Zeile(cut, "Knoten kurz").QuerySelector("div")!.Click();
        cut.WaitForAssertion(() => Assert.Equal("media/knoten.mp4", cut.Find(".k-window iframe").GetAttribute("src")));
    }

    [Fact]
    public void A_document_without_file_is_marked_as_not_available()
    {
        var cut = RenderListe(Dok("Folien", 7, null));

        Assert.NotNull(Zeile(cut, "Folien").QuerySelector("i[title='Das Material steht aktuell leider nicht zur Verfügung!']"));
        // The missing file leaves the row without any link.
        Assert.Empty(Zeile(cut, "Folien").QuerySelectorAll("a"));
    }
}
