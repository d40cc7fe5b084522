/*
 * Renders the TeilnehmerModul component through bUnit with a module model that fills every
 * section, then checks its tab strip, its small-screen panel bar, when Abmelden is offered and
 * where the achievements upload posts to. The constructor registers the Backend fixture's clients
 * and a DMSHttpClient on Services before any test renders, because the component resolves its
 * services from that container. Dok and Item build the data, and RenderModul fixes every other
 * parameter, so each test varies only the model, an optional Abmelden action and the achievement
 * parameters.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1DMSWebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.Models.Core.Enums;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Teilnehmer;
using Microsoft.Extensions.DependencyInjection;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Modul;

/// <summary>
/// IClassFixture makes xUnit create one Backend for the whole class and pass it to the constructor
/// of each test instance.
/// </summary>
public class TeilnehmerModulTests : CampusTestContext, IClassFixture<Backend>
{
    public TeilnehmerModulTests(Backend backend)
    {
        // These registrations must come before the first Render in a test, since bUnit does not
        // accept new services once a component has been rendered.
        backend.AddClients(Services);
        Services.AddSingleton(new DMSHttpClient(new HttpClient()));
    }

    /// <summary>
    /// Dates the document 30 days back and marks both media files present, so sections treat it as
    /// already available; typ becomes DokumentenTyp, and the MP3 path becomes
    /// audio/&lt;titel&gt;.mp3, which the first test reads back as the audio source.
    /// </summary>
    private static ModulDokumenteViewModel Dok(string titel, int typ) => new()
    {
        Titel = titel, DokumentenTyp = typ, Dateiname = "https://lms.test/" + titel, DatumVon = DateTime.Today.AddDays(-30),
        DateiVorhandenMP3 = true, DateiVorhandenMP4 = true, VirtualFilePathMP3 = "audio/" + titel + ".mp3"
    };

    /// <summary>
    /// Puts one entry in each list, so every section badge in the first test reads 1; ModulTypId 2
    /// with a start 20 days ahead is the case the Theory below shows offers Abmelden, and Note 1.7m
    /// is expected on screen as "Note: 1,7".
    /// </summary>
    private static TeilnehmerModulDetailsViewModel Item() => new()
    {
        Beschreibung = "Grundlagen", Semester = "3", ModulTyp = "Wahlpflicht", Note = 1.7m, ModulTypId = 2,
        ModulStartDatum = DateTime.Today.AddDays(20),
        Lehreinheiten = { new StudiumLhModulViewModel { Name = "Heft Statik", VerfuegBarAb = DateTime.Today.AddDays(-1), DateiVorhanden = true, VirtualFilePath = "hefte/statik.pdf" } },
        Podcasts = { Dok("Podcast Balken", 17) },
        OnlineVorlesungen = { Dok("Vorlesung Träger", 10) },
        WebbasedTraining = { Dok("WBT Lasten", 11) },
        Webcast = { Dok("Webcast Knoten", 19) },
        Arbeitsunterlagen = { Dok("Formelsammlung", 7) },
        ModulVeranstaltungen = { new TeilnehmerEvent { SeminarEinheitId = 5, Titel = "Präsenztag Statik", DatumVon = DateTime.Today.AddDays(40), DatumBis = DateTime.Today.AddDays(40) } },
        StudiumLeistungen = { new TeilnehmerLeistung { LernzielForm = Lernzielform.Klausur, DatumVeranstaltung = DateTime.Today.AddDays(60) } },
        ModulDozenten = { new DozentenViewModel { VollerName = "Dr. Ilse Stahl" } },
    };

    /// <summary>
    /// The 3 days of AnzahlTageDownloadVorVersandDatum let already-dated media open, tracking is
    /// off, and OnModulAbmelden wraps the optional action in a lambda, so a null abmelden still
    /// gives the component a callback that does nothing.
    /// </summary>
    private IRenderedComponent<TeilnehmerModul> RenderModul(TeilnehmerModulDetailsViewModel item, Action? abmelden = null,
        TeilnehmerLeistungParameterViewModel? leistung = null) =>
        Render<TeilnehmerModul>(p => p
            .Add(x => x.TeilnehmerModulItem, item)
            .Add(x => x.TeilnehmerLeistungParameter, leistung ?? new())
            .Add(x => x.Settings, new A1SettingsCollection { AnzahlTageDownloadVorVersandDatum = 3 })
            .Add(x => x.Rolle, CampusRolle.Teilnehmer)
            .Add(x => x.IsHochschule, true)
            .Add(x => x.DefaultPosterPath, "img/poster.png")
            .Add(x => x.TrackingEnabled, false)
            .Add(x => x.OnModulAbmelden, () => abmelden?.Invoke()));

    [Fact]
    public void Shows_each_visible_section_with_its_count_and_content_and_Abmelden_raises_OnModulAbmelden()
    {
        var abgemeldet = 0;
        var cut = RenderModul(Item(), () => abgemeldet++);
        // Children[0] of the strip is the tab list, so Children[11] is the eleventh panel,
        // Abmelden; the wait lets that panel's content render before the strip is read.
        cut.WaitForAssertion(() => Assert.Contains("bis vier Wochen", cut.Find("div.k-tabstrip").Children[11].TextContent));

        var strip = cut.Find("div.k-tabstrip");
        // A label joins the title and its count badge, so "Podcasts1" is Podcasts with one item;
        // Allgemeines and Abmelden carry no badge.
        var tabs = strip.Children[0].Children.Select(li => li.TextContent.Trim()).ToArray();
        Assert.Equal(new[] { "Allgemeines", "Studienhefte1", "Podcasts1", "Online-Vorlesungen1", "Webbased-Training1", "Webcast1",
            "Veranstaltungen1", "Aktuelle Informationen1", "Prüfungsleistungen1", "Dozierende1", "Abmelden" }, tabs);
        // Skip(1) drops the tab list, leaving one panel per tab in the same order.
        var panels = strip.Children.Skip(1).Select(d => d.TextContent).ToArray();
        var inhalte = new[] { "Note: 1,7", "Heft Statik", "Podcast Balken", "Vorlesung Träger", "WBT Lasten", "Webcast Knoten",
            "Präsenztag Statik", "Formelsammlung", "Klausuren", "Dr. Ilse Stahl" };
        // inhalte[i] is matched against panels[i], so both arrays must stay in tab order; the
        // Aktuelle Informationen panel holds the Arbeitsunterlagen entry, and Prüfungsleistungen
        // shows "Klausuren" for the Klausur entry.
        for (var i = 0; i < inhalte.Length; i++) Assert.Contains(inhalte[i], panels[i]);
        // Children[3] is the Podcasts panel; its audio source is the VirtualFilePathMP3 set in
        // Dok.
        Assert.Equal("audio/Podcast Balken.mp3", strip.Children[3].QuerySelector("audio source")!.GetAttribute("src"));
        // Children[4] is Online-Vorlesungen; Dok sets no poster of its own, and the card image is
        // expected to be the DefaultPosterPath given in RenderModul.
        Assert.Equal("img/poster.png", strip.Children[4].QuerySelector("img.k-card-image")!.GetAttribute("src"));

        // Children[10] of the tab list is the eleventh tab, Abmelden; the test waits until its
        // panel is active before clicking the button inside it.
        cut.Find("div.k-tabstrip").Children[0].Children[10].Click();
        cut.WaitForAssertion(() => Assert.Contains("k-active", cut.Find("div.k-tabstrip").Children[11].ClassName));
        cut.Find("#btnAbmeldenModul").Click();
        // A count of exactly 1 shows OnModulAbmelden fired once per click.
        cut.WaitForAssertion(() => Assert.Equal(1, abgemeldet));
    }

    [Fact]
    public async Task On_a_small_screen_the_sections_are_panels_that_open_to_their_content()
    {
        var cut = RenderModul(Item());
        // The module's own SmallDown query (SetMediaQueries trips over the queries this switch removes).
        var smallDown = cut.FindComponents<TelerikMediaQuery>().First(q => q.Instance.Media == WindowBreakPoints.SmallDown);
        // Reports the SmallDown query as matching; InvokeAsync runs it on the renderer's
        // dispatcher, so the re-render it causes is allowed.
        await cut.InvokeAsync(() => smallDown.Instance.OnMediaChange(true));

        // Once no tab content remains, each section is a panel bar item whose header keeps the
        // title+count text, so Podcasts is found as "Podcasts1".
        Assert.Empty(cut.FindAll("div.k-tabstrip-content"));
        var podcasts = cut.FindAll("ul.k-panelbar > li > span.k-link").Single(h => h.TextContent.Trim() == "Podcasts1");
        podcasts.Click();
        // The audio source is looked up under the expanded item, so the assertion passes only
        // after the click has opened Podcasts.
        cut.WaitForAssertion(() => Assert.Equal("audio/Podcast Balken.mp3", cut.Find("li.k-expanded audio source").GetAttribute("src")));
    }

    /// <summary>
    /// Type 2 starting in 20 days is offered; type 2 starting today is not, so a start on the
    /// current day already counts as too late; type 1 is not offered even 20 days ahead.
    /// </summary>
    [Theory]
    [InlineData(2, 20, true)]
    [InlineData(2, 0, false)]
    [InlineData(1, 20, false)]
    public void Abmelden_is_offered_only_for_module_type_2_before_its_start(int modulTypId, int startInTagen, bool angeboten)
    {
        // All other lists stay empty, so only the Abmelden tab depends on the varied values.
        var item = new TeilnehmerModulDetailsViewModel { Beschreibung = "x", ModulTypId = modulTypId, ModulStartDatum = DateTime.Today.AddDays(startInTagen) };
        var cut = RenderModul(item);

        // Only tab headers are searched, so text inside panels cannot produce a match.
        Assert.Equal(angeboten, cut.FindAll("li[role=tab]").Any(li => li.TextContent.Trim() == "Abmelden"));
    }

    [Fact]
    public void The_achievements_section_uploads_to_the_hosts_UploadSaveUrl()
    {
        // An Einsendearbeit entry is what makes the section show a Hochladen button.
        var item = new TeilnehmerModulDetailsViewModel { StudiumLeistungen = { new TeilnehmerLeistung { LernzielForm = Lernzielform.Einsendearbeit } } };
        // OnUploadSubmitted is a no-op completed task, so the upload needs no handler of its own.
        var cut = RenderModul(item, leistung: new TeilnehmerLeistungParameterViewModel
        {
            UploadSaveUrl = "https://upload.test/einsendung", OnUploadSubmitted = _ => Task.CompletedTask
        });

        cut.FindAll("button").Single(b => b.TextContent.Trim() == "Hochladen").Click();
        // The TelerikUpload that appears after the click must take its SaveUrl from
        // TeilnehmerLeistungParameter.UploadSaveUrl.
        cut.WaitForAssertion(() => Assert.Equal("https://upload.test/einsendung", cut.FindComponent<TelerikUpload>().Instance.SaveUrl));
    }
}
