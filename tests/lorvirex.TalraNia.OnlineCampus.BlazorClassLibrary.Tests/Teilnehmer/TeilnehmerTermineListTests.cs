/*
 * Checks the appointment list for participants: booked appointments, their status text, date and
 * text filters, and booking of open seminar units. The class shares a Backend fixture whose
 * clients are added to each test's services, and status texts appear only after later renders.
 * Waits therefore use WaitForAssertion with a ten-second limit. Rows are always taken from master
 * rows, so expanded detail rows are never counted as appointments.
 */
using AngleSharp.Dom;
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;
using lorvirex.TalraNia.Models.Core.Enums;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Teilnehmer;

public class TeilnehmerTermineListTests : CampusTestContext, IClassFixture<Backend>
{
    /// <summary>
    /// Timeout for assertions on status texts, which appear only after a later render.
    /// </summary>
    private static readonly TimeSpan Zeit = TimeSpan.FromSeconds(10);
    private static readonly DateTime Heute = DateTime.Today;

    /// <summary>
    /// Each test's service collection is handed to the shared fixture's AddClients before
    /// rendering.
    /// </summary>
    public TeilnehmerTermineListTests(Backend backend) => backend.AddClients(Services);

    /// <summary>
    /// Only master rows count, so detail rows of an expanded appointment are never read as
    /// appointments.
    /// </summary>
    private static IEnumerable<IElement> Zeilen(IElement bereich) => bereich.QuerySelectorAll("tbody tr.k-master-row");

    [Fact]
    public async Task Booked_appointments_show_their_status_from_the_backend_and_raise_row_click_and_iCal_export()
    {
        // One appointment 10 days ahead and registered, and one 60 days past and marked as over.
        var statistik = new TeilnehmerEvent { SeminarEinheitId = 5, Titel = "Statistik", Datum = "12.06. 9-17 Uhr", DatumVon = Heute.AddDays(10), Angemeldet = true };
        var alt = new TeilnehmerEvent { SeminarEinheitId = 4, Titel = "Alt", DatumVon = Heute.AddDays(-60), VeranstaltungVorbei = true };
        TeilnehmerEvent? geklickt = null;
        List<TeilnehmerEvent>? exportiert = null;
        var cut = Render<TeilnehmerTermineList>(p => p
            .Add(x => x.Termine, new List<TeilnehmerEvent> { statistik, alt })
            .Add(x => x.BuchbareTermine, new List<SeminarViewModel>())
            .Add(x => x.Settings, new A1SettingsCollection())
            .Add(x => x.OnTerminRowClicked, (TeilnehmerEvent t) => geklickt = t)
            .Add(x => x.OnIcalExportClicked, (List<TeilnehmerEvent> l) => exportiert = l));

        // Single shows that the first tab panel lists only the upcoming appointment.
        var zeile = Zeilen(cut.Find("[role=tabpanel]")).Single();
        Assert.Contains("12.06. 9-17 Uhr", zeile.TextContent);
        cut.WaitForAssertion(() => Assert.Equal("Du bist zu dieser Veranstaltung angemeldet.",
            cut.Find("[role=tabpanel] tbody i[title]").GetAttribute("title")), Zeit);

        // The export passes a list holding just the listed appointment and does not also count as
        // a row click.
        await cut.Find("button[title='Termin Export']").ClickAsync(new MouseEventArgs());
        Assert.Same(statistik, exportiert?.Single());
        Assert.Null(geklickt);
        await Zeilen(cut.Find("[role=tabpanel]")).Single().ClickAsync(new MouseEventArgs());
        Assert.Same(statistik, geklickt);
    }

    [Fact]
    public async Task Date_filter_and_search_narrow_the_booked_appointments()
    {
        var cut = Render<GebuchteTermine>(p => p
            .Add(x => x.Settings, new A1SettingsCollection())
            .Add(x => x.Termine, new List<TeilnehmerEvent>
            {
                new() { Titel = "Recht", DatumVon = Heute.AddDays(14), Angemeldet = true },
                new() { Titel = "Alt", DatumVon = Heute.AddDays(-60), Angemeldet = true },
                new() { Titel = "Statistik", DatumVon = Heute.AddDays(7), Angemeldet = true },
            }));
        // The second cell of each row holds the title.
        List<string> Titel() => Zeilen(cut.Find(".k-grid")).Select(z => z.Children[1].TextContent).ToList();

        cut.WaitForAssertion(() => Assert.Contains("Du bist zu dieser Veranstaltung angemeldet.", cut.Find(".fst-italic").TextContent), Zeit);
        // Initially the appointment 60 days back is filtered out, and the rest are ordered by
        // date: Statistik at 7 days before Recht at 14.
        Assert.Equal(new[] { "Statistik", "Recht" }, Titel());
        // Moving the start date 90 days back (yyyy-MM-dd) brings the old appointment in at the
        // top.
        await cut.Find("#start-date").ChangeAsync(new ChangeEventArgs { Value = Heute.AddDays(-90).ToString("yyyy-MM-dd") });
        cut.WaitForAssertion(() => Assert.Equal(new[] { "Alt", "Statistik", "Recht" }, Titel()));
        // The lowercase search "recht" still finds "Recht".
        await cut.Find(".k-grid-search input").ChangeAsync(new ChangeEventArgs { Value = "recht" });
        cut.WaitForAssertion(() => Assert.Equal(new[] { "Recht" }, Titel()));
    }

    [Fact]
    public void The_status_of_a_booked_appointment_follows_the_order_of_the_rules()
    {
        // Each case sets extra flags that a later rule would also match, so the expected text
        // shows which rule wins. Worked examples with the settings below: an end 3 days ago plus
        // 14 grace days gives a date 11 days ahead, while an end 30 days ago is already past the
        // grace period. A start 8 months ahead minus 6 months opens registration 2 months from
        // now. A 7-day registration deadline before a start 30 days out is still open, but before
        // a start 3 days out it has passed.
        var faelle = new (TeilnehmerEvent Termin, string Status)[]
        {
            (new() { NurUnterlagen = true, Angemeldet = true, VeranstaltungVorbei = true }, "Du erhältst nur die Unterlagen."),
            (new() { VeranstaltungHatBegonnen = true, Angemeldet = true }, "Die Veranstaltung hat begonnen, eine Anmeldung ist nicht mehr möglich."),
            (new() { VeranstaltungHatBegonnen = true, SeminarForm = SeminarFormen.OnlineTutorium }, "Die Veranstaltung hat begonnen, eine Anmeldung ist noch möglich."),
            (new() { VeranstaltungVorbei = true, Teilgenommen = true, Abgesagt = true }, "Du hast teilgenommen."),
            (new() { VeranstaltungVorbei = true, Abgesagt = true, SeminarForm = SeminarFormen.OnlineTutorium }, "Die Veranstaltung wurde abgesagt."),
            (new() { VeranstaltungVorbei = true, SeminarForm = SeminarFormen.OnlineTutorium }, "Du hast bereits teilgenommen und kannst das Online-Tutorium wiederholen."),
            (new() { VeranstaltungVorbei = true, DatumBis = Heute.AddDays(-3) }, $"Das Eintragen der Teilnahme wird derzeit bearbeitet und steht Ihnen spätestens ab {Heute.AddDays(11):d} zur Verfügung."),
            (new() { VeranstaltungVorbei = true, DatumBis = Heute.AddDays(-30) }, "Du hast nicht teilgenommen."),
            (new() { Abgesagt = true, Angemeldet = true }, "Die Veranstaltung wurde abgesagt."),
            (new() { Angemeldet = true }, "Du bist zu dieser Veranstaltung angemeldet."),
            (new() { DatumVon = Heute.AddMonths(8) }, $"Eine Anmeldung zu dieser Veranstaltung ist erst ab {Heute.AddMonths(8).AddMonths(-6):d} möglich."),
            (new() { DatumFreigabe = true, TerminFreigabe = true, DatumVon = Heute.AddDays(30), AnmeldeFristInTagenVorher = 7 }, "Du bist noch nicht angemeldet."),
            (new() { DatumFreigabe = true, TerminFreigabe = true, DatumVon = Heute.AddDays(3), AnmeldeFristInTagenVorher = 7 }, "Die Anmeldefrist ist abgelaufen."),
        };
        // Two-digit titles keep each title from being a substring of another (Fall-1 would match
        // Fall-10 to Fall-12), so the Contains lookup below finds one row. Cases without a start
        // date get today.
        for (var i = 0; i < faelle.Length; i++)
        {
            faelle[i].Termin.Titel = $"Fall-{i:00}";
            faelle[i].Termin.DatumVon ??= Heute;
        }
        var cut = Render<GebuchteTermine>(p => p
            .Add(x => x.ShowDatumFilter, false)
            .Add(x => x.Termine, faelle.Select(f => f.Termin).ToList())
            .Add(x => x.Settings, new A1SettingsCollection { UseAnmeldungNurUnterlagen = true, KarenzTageSeminarteilnahme = 14, MaxFristMonateAnmeldungSeminar = 6 }));

        // Compares all status tooltips in case order.
        cut.WaitForAssertion(() => Assert.Equal(faelle.Select(f => f.Status), faelle.Select(f =>
            Zeilen(cut.Find(".k-grid")).Single(z => z.TextContent.Contains(f.Termin.Titel)).QuerySelector("i[title]")!.GetAttribute("title"))), Zeit);
    }

    [Fact]
    public async Task A_bookable_seminar_expands_to_its_open_units_and_the_booking_window_books_or_cancels()
    {
        // The first unit expired yesterday. The second, 40 days ahead, is the only one expected to
        // show.
        var seminar = new SeminarViewModel
        {
            SeminarId = 1, Titel = "Recht", Typ = "Seminar",
            TeilnehmerSeminareinheiten =
            {
                new() { Titel = "Recht Teil 0", AblaufDatum = Heute.AddDays(-1) },
                new() { SeminarEinheitId = 12, Titel = "Recht Teil 1", SeminarTyp = "Seminar", DatumsAngabe = "01.09.", Von = Heute.AddDays(40), AblaufDatum = Heute.AddDays(40) },
            },
        };
        TeilnehmerEvent? gebucht = null;
        var dozentenGeladen = new List<string>();
        var cut = Render<TeilnehmerTermineList>(p => p
            .Add(x => x.Termine, new List<TeilnehmerEvent>())
            .Add(x => x.BuchbareTermine, new List<SeminarViewModel> { seminar })
            .Add(x => x.Settings, new A1SettingsCollection { MinFristTageAnmeldungSeminar = 7 })
            .Add(x => x.OnLoadVeranstaltungsDozenten, (TeilnehmerSeminarEinheitViewModel e) => dozentenGeladen.Add(e.Titel))
            .Add(x => x.OnVeranstaltungAnmelden, async (TeilnehmerEvent t) => { await Task.Delay(20); gebucht = t; }));

        // The second tab is already selected when the list renders.
        Assert.Equal("true", cut.FindAll("li[role=tab]")[1].GetAttribute("aria-selected"));
        // Clicking the seminar row expands its detail row with the open units.
        await Zeilen(cut.Find(".k-tabstrip-content.k-active")).Single().ClickAsync(new MouseEventArgs());
        var einheit = () => cut.FindAll(".k-detail-row tr.k-master-row").Single();
        Assert.Contains("Recht Teil 1", einheit().TextContent);

        // Opening a unit titles the window from its type, title and date text, and requests its
        // lecturers exactly once.
        await einheit().ClickAsync(new MouseEventArgs());
        Assert.Equal("Seminar: Recht Teil 1 - 01.09.", cut.Find(".k-window-title").TextContent.Trim());
        Assert.Equal(new[] { "Recht Teil 1" }, dozentenGeladen);
        // Cancelling closes the window without raising a booking.
        await cut.Find("#btnSeminarEinheitAbbrechen").ClickAsync(new MouseEventArgs());
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".k-window")));

        await einheit().ClickAsync(new MouseEventArgs());
        await cut.Find("#btnSeminarEinheitBuchen").ClickAsync(new MouseEventArgs());
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".k-window")));
        // The booking carries the unit's id, its title, its start as DatumVon, and registration
        // set to true.
        Assert.Equal((12, "Recht Teil 1", Heute.AddDays(40), true), (gebucht?.SeminarEinheitId, gebucht?.Titel, gebucht?.DatumVon, gebucht?.Angemeldet));
    }
}
