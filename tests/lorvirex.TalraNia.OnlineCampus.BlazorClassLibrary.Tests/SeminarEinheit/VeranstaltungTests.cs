/*
 * Tests the Veranstaltung event component and its AnAbMelden registration part: which tabs show,
 * what the registration box says in each deadline case, when the An-/Abmeldung tab appears, and
 * how scripts and Zoom recordings open. Settings holds the deadlines used throughout: 14 days to
 * cancel a seminar, 28 for an exam, and at least 7 days and at most 6 months ahead to register.
 * Both registration callbacks append to raised, so tests check which one fired from its entries.
 * Waits use Zeit, 10 seconds, because parts of the component settle only after the first render.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;
using lorvirex.TalraNia.Models.Core.Enums;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using System.Reflection;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.SeminarEinheit;

public class VeranstaltungTests : CampusTestContext, IClassFixture<Backend>
{
    private static readonly A1SettingsCollection Settings = new()
    {
        MinFristTageAbmeldungSeminar = 14, MinFristTageAbmeldungKlausur = 28,
        MinFristTageAnmeldungSeminar = 7, MaxFristMonateAnmeldungSeminar = 6,
    };

    private static readonly TimeSpan Zeit = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Entries "an:"/"ab:" plus title from RenderVeranstaltung, or bare "an"/"ab" from the
    /// AnAbMelden test.
    /// </summary>
    private readonly List<string> raised = new();

    public VeranstaltungTests(Backend backend)
    {
        backend.AddClients(Services);
        // A plain HttpClient is registered alongside the fixture's clients, before any render.
        Services.AddSingleton(new HttpClient());
    }

    /// <summary>
    /// Von and AblaufDatum both lie vonInTagen days from today, and SeminarFormId 1 is the form the
    /// tab theory shows for participants without extra settings.
    /// </summary>
    private static TeilnehmerSeminarEinheitViewModel Einheit(SeminarFormen form, int vonInTagen, bool angemeldet = false) => new()
    {
        Titel = "Statistik I", SeminarForm = form, SeminarFormId = 1, Von = DateTime.Today.AddDays(vonInTagen),
        AblaufDatum = DateTime.Today.AddDays(vonInTagen), Angemeldet = angemeldet,
    };

    private IRenderedComponent<Veranstaltung> RenderVeranstaltung(SeminarEinheitViewModel se, TeilnehmerSeminarEinheitViewModel tse,
        CampusRolle rolle = CampusRolle.Teilnehmer, A1SettingsCollection? settings = null) => Render<Veranstaltung>(p => p
        .Add(x => x.Rolle, rolle)
        .Add(x => x.Settings, settings ?? Settings)
        .Add(x => x.SeminarEinheit, se)
        .Add(x => x.TeilnehmerSeminarEinheit, tse)
        .Add(x => x.OnVeranstaltungAnmelden, (TeilnehmerSeminarEinheitViewModel t) => raised.Add("an:" + t.Titel))
        .Add(x => x.OnVeranstaltungAbmelden, (TeilnehmerSeminarEinheitViewModel t) => raised.Add("ab:" + t.Titel)));

    /// <summary>
    /// Header text plus badge text; a tab without a badge adds null, which concatenates as nothing,
    /// so it reads as its bare title.
    /// </summary>
    private static List<string> Tabs(IRenderedComponent<Veranstaltung> cut) => cut.FindAll("li[role=tab]")
        .Select(li => li.QuerySelector(".panelbar-header")!.TextContent + li.QuerySelector(".badge")?.TextContent).ToList();

    /// <summary>
    /// Matches by substring, so "Dokumente" also finds a tab whose label carries a count.
    /// </summary>
    private static Task ClickTab(IRenderedComponent<Veranstaltung> cut, string title)
        => cut.FindAll("li[role=tab]").First(li => li.TextContent.Contains(title)).ClickAsync(new MouseEventArgs());

    [Fact]
    public async Task Shows_the_tabs_the_event_has_and_Anmelden_raises_OnVeranstaltungAnmelden()
    {
        var se = new SeminarEinheitViewModel
        {
            DatumsAngabe = "12.05.2031", OrtsAngabe = "Hamburg",
            Dozenten = { new DozentenViewModel { VollerName = "Dr. Eva Lind" } },
            SeminarOrt = { Dokumente = { new SeminarOrtDokumenteViewModel { Titel = "Anfahrt", Datei = "anfahrt.pdf" } } },
        };
        // The event lies 60 days ahead and the user is not registered, so registration is still
        // open.
        var cut = RenderVeranstaltung(se, Einheit(SeminarFormen.Seminar, 60));

        // The one lecturer and the one venue document give the badges "1".
        cut.WaitForAssertion(() => Assert.Equal(new[] { "Allgemeines", "An-/Abmeldung", "Dozierende1", "Dokumente1" }, Tabs(cut)), Zeit);
        Assert.Contains("Hamburg", cut.Find(".k-bg-info").TextContent);
        await ClickTab(cut, "Dozierende");
        Assert.Contains("Dr. Eva Lind", cut.Find(".k-card").TextContent);
        await ClickTab(cut, "Dokumente");
        // Venue documents link under orte/ followed by the file name.
        Assert.Equal("orte/anfahrt.pdf", cut.Find("a[title=Anfahrt]").GetAttribute("href"));
        await ClickTab(cut, "An-/Abmeldung");
        // The registration text names the event's title.
        cut.WaitForAssertion(() => Assert.Contains("Hiermit möchte ich mich zur Veranstaltung \"Statistik I\" anmelden.", cut.Markup), Zeit);

        await cut.WaitForElement("button[title='Teilnahme an der Veranstaltung bestätigen.']", Zeit).ClickAsync(new MouseEventArgs());
        // Confirming raises OnVeranstaltungAnmelden once, with the rendered
        // TeilnehmerSeminarEinheit.
        Assert.Equal(new[] { "an:Statistik I" }, raised);
    }

    /// <summary>
    /// Each row gives the case name (also used as the title), the model, the alert text with {0} as
    /// Von − 14 days and {1} as Von − 6 months, and the one button's callback or null; for example
    /// a seminar 30 days ahead can be cancelled until day 16, one 10 days ahead is past the 14
    /// days, one 400 days ahead opens 6 months before, and one 5 days ahead is inside the 7-day
    /// minimum.
    /// </summary>
    public static TheoryData<string, TeilnehmerSeminarEinheitViewModel, string, string?> Fristen() => new()
    {
        { "abgesagt", new TeilnehmerSeminarEinheitViewModel { Von = DateTime.Today.AddDays(30), Abgesagt = true, Angemeldet = true }, "Diese Veranstaltung wurde abgesagt.", null },
        { "vor Abmeldefrist", Einheit(SeminarFormen.Seminar, 30, angemeldet: true), "Abmeldefrist: {0:d}", "ab" },
        { "nach Abmeldefrist", Einheit(SeminarFormen.Seminar, 10, angemeldet: true), "Eine Abmeldung ist nicht mehr möglich.", null },
        { "Klausur", Einheit(SeminarFormen.Klausur, 60, angemeldet: true), "Eine Online-Abmeldung ist bei Klausuren nicht möglich. Bitte wende Dich an den Studienbetrieb.", null },
        { "Klausur nach Abmeldefrist", new TeilnehmerSeminarEinheitViewModel { SeminarForm = SeminarFormen.Klausur, Von = DateTime.Today.AddDays(20), AnmeldeFristInTagen = 30, Angemeldet = true },
            "Eine Online-Abmeldung ist bei Klausuren nicht möglich. Bitte wende Dich an den Studienbetrieb.", null },
        { "Nachprüfung", Einheit(SeminarFormen.Pruefung, 60, angemeldet: true), "Bei einer Nachprüfung ist eine Online-Abmeldung nicht möglich.", null },
        { "noch nicht freigegeben", Einheit(SeminarFormen.Seminar, 400), "Eine Anmeldung ist erst ab {1:D} möglich.", null },
        { "nach Anmeldefrist", Einheit(SeminarFormen.Seminar, 5), "Zu dieser Veranstaltung ist eine Anmeldung nicht mehr möglich. Die Frist zur Anmeldung beträgt 7 Tage.", null },
        { "Online-Tutorium vorbei", Einheit(SeminarFormen.OnlineTutorium, -3, angemeldet: true), "Du hast an diesem Online-Tutorium teilgenommen. Gib die Buchung frei, um es erneut zu buchen.", "ab" },
    };

    [Theory]
    [MemberData(nameof(Fristen))]
    public async Task AnAbMelden_follows_the_deadline_rules(string fall, TeilnehmerSeminarEinheitViewModel tse, string text, string? knopf)
    {
        // The title is set to the case name so a failing row can be told apart.
        tse.Titel = fall;
        var cut = Render<AnAbMelden>(p => p
            .Add(x => x.TeilnehmerSeminarEinheit, tse).Add(x => x.Settings, Settings)
            .Add(x => x.OnVeranstaltungAnmelden, (TeilnehmerSeminarEinheitViewModel t) => raised.Add("an"))
            .Add(x => x.OnVeranstaltungAbmelden, (TeilnehmerSeminarEinheitViewModel t) => raised.Add("ab")));

        // Fills in the placeholders; string.Format ignores unused arguments, so rows without
        // placeholders stay unchanged.
        text = string.Format(text, tse.Von.AddDays(-14), tse.Von.AddMonths(-6));
        cut.WaitForAssertion(() =>
        {
            Assert.Equal(text, cut.Find("[role=alert]").TextContent.Trim());
            // A row without knopf must show no button, any other row exactly one.
            Assert.Equal(knopf is null ? 0 : 1, cut.FindAll(".k-toolbar button").Count);
        }, Zeit);
        // Clicks every button shown, so raised must then hold only the expected callback.
        foreach (var button in cut.FindAll(".k-toolbar button"))
        {
            await button.ClickAsync(new MouseEventArgs());
        }
        Assert.Equal(knopf is null ? Array.Empty<string>() : new[] { knopf }, raised);
    }

    [Theory]
    [InlineData(CampusRolle.Dozent, 1, false, 30, false)]
    [InlineData(CampusRolle.Teilnehmer, 3, false, 30, false)]
    [InlineData(CampusRolle.Teilnehmer, 3, true, 30, true)]
    [InlineData(CampusRolle.Teilnehmer, 1, false, -1, false)]
    public void The_An_Abmeldung_tab_shows_only_for_participants_of_open_events(CampusRolle rolle, int formId, bool lzKlausurAbsage, int ablaufInTagen, bool sichtbar)
    {
        var tse = Einheit(SeminarFormen.Seminar, 30);
        tse.SeminarFormId = formId;
        tse.AblaufDatum = DateTime.Today.AddDays(ablaufInTagen);
        var cut = RenderVeranstaltung(new SeminarEinheitViewModel(), tse, rolle,
            new A1SettingsCollection { UseLzKlausurAbsage = lzKlausurAbsage });

        // the rule runs in a Task.Run; wait until its result is set (and rendered) before looking
        var regel = typeof(Veranstaltung).GetProperty("anAbmeldenVisible", BindingFlags.NonPublic | BindingFlags.Instance)!;
        // Reads the private anAbmeldenVisible by reflection; null means the rule has not produced
        // a result yet.
        cut.WaitForState(() => regel.GetValue(cut.Instance) is not null, Zeit);
        Assert.Equal(sichtbar, Tabs(cut).Contains("An-/Abmeldung"));
    }

    [Fact]
    public async Task Scripts_open_when_issued_and_zoom_recordings_open_in_the_window()
    {
        // The detail day ended yesterday, so its recording link is shown; Skript A is issued and
        // Skript B only has a future issue date.
        var se = new SeminarEinheitViewModel
        {
            Freigabe = true, IsZoomVeranstaltung = true, IsZoomAufzeichnungSeminarFormOk = true,
            SeminarDetails = { new SeminarEinheitDetailViewModel { Titel = "Tag 1", ZeitraumVonBis = "01.03.", Bis = DateTime.Now.AddDays(-1) } },
            Skripte =
            {
                new SeminarSkripteViewModel { Titel = "Skript A", Skript = "a.pdf", AusgabeDatumErreicht = true },
                new SeminarSkripteViewModel { Titel = "Skript B", Skript = "b.pdf", AusgabeDatum = new DateTime(2031, 5, 1) },
            },
        };
        SeminarEinheitDetailViewModel? gezeigt = null;
        var cut = Render<Veranstaltung>(p => p
            .Add(x => x.Rolle, CampusRolle.Teilnehmer).Add(x => x.Settings, Settings).Add(x => x.SeminarEinheit, se)
            .Add(x => x.OnShowZoomAufzeichnungen, (SeminarEinheitDetailViewModel d) => gezeigt = d));

        await cut.FindAll("a").Single(a => a.TextContent.Contains("Zur Aufzeichnung")).ClickAsync(new MouseEventArgs());
        // OnShowZoomAufzeichnungen receives the detail that was clicked.
        Assert.Equal("Tag 1", gezeigt?.Titel);
        // the host loads the recordings of the chosen date and hands them in
        cut.Render(p => p.Add(x => x.ZoomAufzeichnungen, new List<ZoomRecordingFile> { new() { DateiTyp = "MP4", play_url = "https://zoom.example/play/1" } }));
        // The window title joins the detail's Titel and ZeitraumVonBis with " - ".
        Assert.Contains("Tag 1 - 01.03.", cut.Find(".k-window-title").TextContent);
        // The recording's play_url becomes a link inside the window.
        Assert.NotNull(cut.Find(".k-window a[href='https://zoom.example/play/1']"));

        await ClickTab(cut, "Skripte");
        // A script not yet issued shows its issue date in long date format instead of a button.
        Assert.Contains($"Ausgabe am {new DateTime(2031, 5, 1):D}", cut.Markup);
        await cut.FindAll("button").Single(b => b.TextContent.Contains("Skript A")).ClickAsync(new MouseEventArgs());
        Assert.Equal(new object?[] { "/skripte/a.pdf", "_blank" }, JSInterop.Invocations["open"].Single().Arguments);
    }
}
