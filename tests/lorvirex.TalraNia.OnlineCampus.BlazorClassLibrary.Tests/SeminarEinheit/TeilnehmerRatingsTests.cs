/*
 * Renders TeilnehmerRatings with two ratings and checks the grid (date format, colour class by
 * average, comment tooltip, footer mean), the details window and the Excel export. Ratings builds
 * new data on each call, so the two tests share no rows.
 */
using System.Text;
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.AspNetCore.Components.Web;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.SeminarEinheit;

public class TeilnehmerRatingsTests : CampusTestContext
{
    /// <summary>
    /// TN-1 has average 4.5, a comment, a BezugsDatum and one answer; TN-2 has average 2 and no
    /// comment, answers or BezugsDatum.
    /// </summary>
    private static List<TeilnehmerRatingViewModel> Ratings() => new()
    {
        new() { ForeignKey = "TN-1", Titel = "Statistik I", Datum = new DateTime(2025, 3, 1), BezugsDatum = new DateTime(2025, 2, 20),
            AverageBewertung = 4.5, Kommentar = "Sehr gut erklärt",
            Ratings = { new EvaluationViewModel { Frage = "Wie war der Dozent?", Antwort = "5" } } },
        new() { ForeignKey = "TN-2", Titel = "Statistik I", Datum = new DateTime(2025, 3, 2), AverageBewertung = 2 },
    };

    [Fact]
    public async Task Grid_shows_ratings_coloured_with_their_average_and_Details_opens_the_answers()
    {
        var cut = Render<TeilnehmerRatings>(p => p.Add(x => x.TeilnehmerRatingList, Ratings()));

        var rows = cut.FindAll("tbody tr");
        Assert.Equal("01.03.2025", rows[0].Children[0].TextContent);
        // An average of 4.5 gets text-success and 2 gets text-danger, and the comment becomes the
        // icon's title tooltip.
        Assert.Equal("4,5", rows[0].QuerySelector("span.text-success")!.TextContent);
        Assert.Equal("Sehr gut erklärt", rows[0].QuerySelector("i[title]")!.GetAttribute("title"));
        Assert.Equal("2", rows[1].QuerySelector("span.text-danger")!.TextContent);
        // The footer shows the mean (4.5 + 2) / 2 = 3.25 as "Ø 3,25".
        Assert.Equal("Ø 3,25", cut.Find("tfoot span.k-text-warning").TextContent.Trim());

        await rows[0].QuerySelector("button[title='Bewertungen anzeigen']")!.ClickAsync(new MouseEventArgs());

        // The window title takes its date from BezugsDatum, not from Datum.
        Assert.Equal("Bewertungen: Statistik I | 20.02.2025", cut.Find(".k-window-title").TextContent.Trim());
        Assert.Equal(new[] { "Wie war der Dozent?", "5" }, cut.FindAll(".k-window tbody td").Select(td => td.TextContent));
    }

    [Fact]
    public async Task Excel_export_downloads_the_rows_with_key_title_and_comment_added()
    {
        var cut = Render<TeilnehmerRatings>(p => p.Add(x => x.TeilnehmerRatingList, Ratings()));

        await cut.Find("button.k-grid-excelexport-command").ClickAsync(new MouseEventArgs());

        cut.WaitForAssertion(() => Assert.Single(JSInterop.Invocations["telerikStandIn.downloadFile"]));
        // The export reaches the browser as one recorded JS call: args[0] is the file name and
        // args[2] the Base64 content.
        var args = JSInterop.Invocations["telerikStandIn.downloadFile"].Single().Arguments;
        Assert.Equal("EvaluationenExport.csv", args[0]);
        // The content is UTF-8 with a leading byte order mark and CRLF line ends, so the mark is
        // trimmed and lines are split on CRLF.
        var lines = Encoding.UTF8.GetString(Convert.FromBase64String((string)args[2]!)).TrimStart('\uFEFF').Split("\r\n");
        Assert.Equal("Datum;Bewertung;Key;Titel;Kommentar", lines[0]);
        Assert.Equal("01.03.2025;4,5;TN-1;Statistik I;Sehr gut erklärt", lines[1]);
        // TN-2 has no comment, so its line ends with an empty last field after the final
        // semicolon.
        Assert.Equal("02.03.2025;2;TN-2;Statistik I;", lines[2]);
    }
}
