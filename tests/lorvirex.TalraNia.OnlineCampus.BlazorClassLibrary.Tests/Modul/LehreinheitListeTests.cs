/*
 * Tests the booklet list of a module. Heft builds a booklet that becomes available a given number
 * of days from today, with its dispatch date one day later. RenderListe renders the list for a
 * role with a three-day download lead, plus a detail callback that records each request and
 * supplies bytes when asked. The tests check links, the size limit for the viewer button, the
 * issue-date hint, the viewer and its download name, early access for lecturers, and the
 * missing-file mark.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Modul;

public class LehreinheitListeTests : CampusTestContext
{
    private readonly List<StudiumLhModulViewModel> angefragt = new();

    /// <summary>
    /// VersandDatum is VerfuegBarAb plus one day. For example, 8 days ahead gives VersandDatum
    /// today+9, and with the three-day lead the issue date is today+6.
    /// </summary>
    private static StudiumLhModulViewModel Heft(string name, int verfuegbarInTagen, double mb = 2.5, bool datei = true) => new()
    {
        Name = name, Druckvorstufe = "DV1", DateiMB = mb, DateiVorhanden = datei, VirtualFilePath = "hefte/" + name + ".pdf",
        VerfuegBarAb = DateTime.Today.AddDays(verfuegbarInTagen), VersandDatum = DateTime.Today.AddDays(verfuegbarInTagen + 1), LehrformId = "l"
    };

    private IRenderedComponent<LehreinheitListe> RenderListe(CampusRolle rolle, params StudiumLhModulViewModel[] hefte) =>
        Render<LehreinheitListe>(p => p
            .Add(x => x.ModulLehreinheiten, hefte.ToList())
            .Add(x => x.CampusRolle, rolle)
            .Add(x => x.Settings, new A1SettingsCollection { AnzahlTageDownloadVorVersandDatum = 3 })
            .Add(x => x.UseSearchBox, false)
            .Add(x => x.GetDokumentDetails, (StudiumLhModulViewModel lh) =>
            {
                angefragt.Add(lh);
                // Bytes are supplied only when the component asks with LoadPdfBytes set, as it
                // does when opening the viewer.
                if (lh.LoadPdfBytes) lh.PdfBytes = new byte[] { 37, 80, 68, 70 };
            }));

    [Fact]
    public void Lists_the_booklets_with_download_pdf_viewer_under_10_MB_or_issue_date()
    {
        var spaeter = Heft("Stabilität", 8);
        var cut = RenderListe(CampusRolle.Teilnehmer, Heft("Statik", -1), Heft("Dynamik", -1, mb: 12), spaeter);

        // Details are requested once per booklet on the first render, before any click.
        Assert.Equal(3, angefragt.Count);
        var zeilen = cut.FindAll("tbody tr");
        Assert.Equal("hefte/Statik.pdf", zeilen[0].QuerySelector("a")!.GetAttribute("href"));
        Assert.Equal("hefte/Dynamik.pdf", zeilen[1].QuerySelector("a")!.GetAttribute("href"));
        // At 12 MB, Dynamik keeps its link but gets no viewer button.
        Assert.Null(zeilen[1].QuerySelector("button"));
        Assert.Null(zeilen[2].QuerySelector("a"));
        // Eight days ahead is not yet downloadable for a participant. The row has no link and
        // shows VersandDatum minus the three days in long date format, which is German because of
        // the base context's culture.
        Assert.NotNull(zeilen[2].QuerySelector($"i[title='Ausgabe am {spaeter.VersandDatum.AddDays(-3):D}']"));

        // Opening the viewer requests details again with LoadPdfBytes set; the window is titled
        // with the booklet name.
        zeilen[0].QuerySelector("button")!.Click();
        Assert.True(angefragt.Last().LoadPdfBytes);
        Assert.Equal("Statik", cut.Find(".k-window-title").TextContent.Trim());
        Assert.Equal(new byte[] { 37, 80, 68, 70 }, JSInterop.Invocations["telerikStandIn.showPdf"].Last().Arguments[1]);
        cut.Find(".k-pdf-viewer-download").Click();
        // The download from the viewer is named Name_Druckvorstufe.pdf.
        Assert.Equal("Statik_DV1.pdf", JSInterop.Invocations["telerikStandIn.downloadFile"].Single().Arguments[0]);
    }

    /// <summary>
    /// A lecturer gets the link eight days early; a due booklet without file shows the unavailable
    /// mark with its Druckvorstufe.
    /// </summary>
    [Theory]
    [InlineData(CampusRolle.Dozent, 8, true, "a[href='hefte/Heft.pdf']")]
    [InlineData(CampusRolle.Teilnehmer, -1, false, "i[title='Das Material \"DV1\" steht aktuell leider nicht zur Verfügung!']")]
    public void Lecturers_get_booklets_before_their_date_and_a_missing_file_is_marked(CampusRolle rolle, int verfuegbarInTagen, bool datei, string erwartet)
    {
        var cut = RenderListe(rolle, Heft("Heft", verfuegbarInTagen, datei: datei));

        Assert.NotNull(cut.Find("tbody tr").QuerySelector(erwartet));
    }
}
