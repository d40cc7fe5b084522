/*
 * Checks TeilnehmerLeistungenUebersicht, which groups achievements into tabs by form and raises a
 * callback for each action. Every callback appends a short tagged string to the raised list, so
 * each test asserts both which events fired and in what order. Dates are offsets from today, so
 * the expected strings are built the same way.
 */
using AngleSharp.Dom;
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Webtest;
using lorvirex.TalraNia.Models.Core.Enums;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.AspNetCore.Components.Web;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Teilnehmer;

public class TeilnehmerLeistungenUebersichtTests : CampusTestContext
{
    /// <summary>
    /// A single today value shared by all data and all expected strings, so both always format the
    /// same dates.
    /// </summary>
    private static readonly DateTime Heute = DateTime.Today;
    /// <summary>
    /// Each callback adds a tag such as "buchen:&lt;date&gt;" or "attest:1". A test compares the
    /// whole list to check the order of events.
    /// </summary>
    private readonly List<string> raised = new();

    /// <summary>
    /// Builds an achievement dated inTagen days from today, for example Klausur at 10 days.
    /// Registration and bookability default to false.
    /// </summary>
    private static TeilnehmerLeistung Leistung(Lernzielform form, int inTagen, bool angemeldet = false, bool buchbar = false)
        => new() { LernzielForm = form, DatumVeranstaltung = Heute.AddDays(inTagen), Angemeldet = angemeldet, Buchbar = buchbar };

    /// <summary>
    /// The withdrawal deadline is set to 28 days and two attests are supplied. Every callback is
    /// wired to the raised list, so any action is observable.
    /// </summary>
    private IRenderedComponent<TeilnehmerLeistungenUebersicht> RenderUebersicht(List<TeilnehmerLeistung> leistungen, bool isHochschule = false,
        List<TeilnehmerUploadViewModel>? uploads = null) => Render<TeilnehmerLeistungenUebersicht>(p => p
        .Add(x => x.TeilnehmerLeistungen, leistungen)
        .Add(x => x.IsHochschule, isHochschule)
        .Add(x => x.Settings, new A1SettingsCollection { MinFristTageAbmeldungKlausur = 28 })
        .Add(x => x.TeilnehmerAttesteViewModel, new List<TeilnehmerAttestViewModel> { new(), new() })
        .Add(x => x.Uploads, uploads ?? new List<TeilnehmerUploadViewModel>())
        .Add(x => x.OnOpenKlausurBuchenEditor, (TeilnehmerLeistung l) => raised.Add($"buchen:{l.DatumVeranstaltung:d}"))
        .Add(x => x.OnStartWebtest, (TeilnehmerWebtestViewModel w) => raised.Add($"webtest:{w.Leistung?.DatumVeranstaltung:d}"))
        .Add(x => x.OnShowErgebnis, (int i) => raised.Add($"ergebnis:{i}"))
        .Add(x => x.OnAddAttest, (TeilnehmerAttestViewModel _) => raised.Add("attest"))
        .Add(x => x.OnDownloadAttest, (int i) => raised.Add($"attest:{i}"))
        .Add(x => x.OnMultiUploadOpened, (TeilnehmerLeistung l) => raised.Add($"geöffnet:{l.DatumVeranstaltung:d}"))
        .Add(x => x.OnMultiUploadDeleted, (int i) => raised.Add($"gelöscht:{i}"))
        .Add(x => x.OnMultiUploadSubmitted, (int i) => raised.Add($"abgegeben:{i}")));

    /// <summary>
    /// Joins each tab's header text with its badge text, giving for example "Klausuren2". A tab
    /// without a badge gives just its header, because the null from ?. concatenates as empty.
    /// </summary>
    private static List<string> Tabs(IRenderedComponent<TeilnehmerLeistungenUebersicht> cut) => cut.FindAll("li[role=tab]")
        .Select(li => li.QuerySelector(".panelbar-header")!.TextContent + li.QuerySelector(".badge")?.TextContent).ToList();

    /// <summary>
    /// Clicks the single tab whose text contains the title and returns the tab content that is then
    /// active.
    /// </summary>
    private static async Task<IElement> OpenTab(IRenderedComponent<TeilnehmerLeistungenUebersicht> cut, string title)
    {
        await cut.FindAll("li[role=tab]").Single(li => li.TextContent.Contains(title)).ClickAsync(new MouseEventArgs());
        return cut.Find(".k-tabstrip-content.k-active");
    }

    /// <summary>
    /// Requires exactly one button with this trimmed text in the given area. Single throws on none
    /// or several.
    /// </summary>
    private static Task Click(IElement bereich, string text)
        => bereich.QuerySelectorAll("button").Single(b => b.TextContent.Trim() == text).ClickAsync(new MouseEventArgs());

    [Fact]
    public async Task Achievements_show_in_one_tab_per_non_empty_form_with_counts_and_raise_the_actions_of_the_group()
    {
        var cut = RenderUebersicht(new()
        {
            Leistung(Lernzielform.Klausur, 10), Leistung(Lernzielform.Hausarbeit, 20),
            Leistung(Lernzielform.Klausur, 30, buchbar: true), Leistung(Lernzielform.WebTest, 40),
        });

        // Four achievements in three forms give three tabs in this order, each with its count.
        Assert.Equal(new[] { "Klausuren2", "Hausarbeiten1", "Tests1" }, Tabs(cut));
        var klausuren = await OpenTab(cut, "Klausuren");
        Assert.Equal(2, klausuren.QuerySelectorAll("tbody tr.k-master-row").Length);
        // Only the Klausur at 30 days is bookable, so the single "Buchen" button raises the event
        // for that date.
        await Click(klausuren, "Buchen");
        var tests = await OpenTab(cut, "Tests");
        await Click(tests, "Starten");
        // The result event reports 0.
        await Click(tests, "Ergebnis");

        Assert.Equal(new[] { $"buchen:{Heute.AddDays(30):d}", $"webtest:{Heute.AddDays(40):d}", "ergebnis:0" }, raised);
    }

    [Fact]
    public async Task Withdrawal_lists_only_registered_exams_within_the_deadline_and_handles_attests()
    {
        // Five achievements go in: registered and unregistered, Klausur and Hausarbeit, at various
        // distances against the 28-day deadline.
        var cut = RenderUebersicht(new()
        {
            Leistung(Lernzielform.Klausur, 10, angemeldet: true),
            Leistung(Lernzielform.Klausur, 60, angemeldet: true),
            Leistung(Lernzielform.Klausur, 5),
            Leistung(Lernzielform.Hausarbeit, 5, angemeldet: true),
            Leistung(Lernzielform.Hausarbeit, 6, angemeldet: true, buchbar: true),
        }, isHochschule: true);

        var ruecktritt = await OpenTab(cut, "Rücktritt von Prüfungsleistungen");
        // Two rows come out, one Klausur and one Hausarbeit. The test checks only the form column,
        // not which of the candidate dates survived.
        Assert.Equal(new[] { "Klausur", "Hausarbeit" },
            ruecktritt.QuerySelectorAll("tbody tr.k-master-row").Select(z => z.Children[0].TextContent.Trim()));
        await Click(ruecktritt, "Attest einreichen");
        // The second list entry belongs to the second attest, so its download raises index 1.
        await Click(ruecktritt.QuerySelectorAll("li")[1], "Herunterladen");

        Assert.Equal(new[] { "attest", "attest:1" }, raised);
    }

    [Fact]
    public async Task Multi_upload_opens_for_the_chosen_item_and_raises_delete_and_submit_with_positions()
    {
        // Two practical phases and two uploads. The second of each is the one acted on below.
        var cut = RenderUebersicht(new() { Leistung(Lernzielform.Praxisphase, 10), Leistung(Lernzielform.Praxisphase, 20) },
            uploads: new() { new() { FileName = "bericht.pdf" }, new() { FileName = "anhang.pdf" } });

        var praxis = await OpenTab(cut, "Praxisphasen");
        // Opening the files of the second row titles the window with that item's date, today plus
        // 20 days.
        await Click(praxis.QuerySelectorAll("tbody tr.k-master-row")[1], "Dateien");
        Assert.Equal($"Praxisphasen: {Heute.AddDays(20):d}", cut.Find(".k-window-title").TextContent.Trim());
        // anhang.pdf is the second upload, so deleting it raises position 1.
        await Click(cut.FindAll(".k-window li").Single(li => li.TextContent.Contains("anhang.pdf")), "Löschen");
        await Click(cut.Find(".k-window"), "Abgeben");

        Assert.Equal(new[] { $"geöffnet:{Heute.AddDays(20):d}", "gelöscht:1", "abgegeben:1" }, raised);
        // Submitting closes the upload window.
        Assert.Empty(cut.FindAll(".k-window"));
    }
}
