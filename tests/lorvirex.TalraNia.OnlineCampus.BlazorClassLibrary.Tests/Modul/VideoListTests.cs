/*
 * Renders VideoList and PodcastList with generated lecture items and checks which items are
 * locked, which file plays and how playback positions are reported back. The two lists record what
 * the VideoStarted and DokumentPositionChanged callbacks receive. Abspielen opens the first card's
 * player and takes the DotNetObjectReference the video component registered through JS interop.
 * Ereignis then drives that reference with player events, each with a 600-second duration, as the
 * browser script would. A test must call Abspielen before Ereignis, since the reference is
 * captured only once the player window has rendered.
 */
using Blazored.Video;
using Blazored.Video.Support;
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1DMSWebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Modul;

public class VideoListTests : CampusTestContext
{
    /// <summary>
    /// Seconds of each reported DokumentPosition, in order; xUnit creates a new class instance for
    /// each test, so the list starts empty every time.
    /// </summary>
    private readonly List<double> gemeldet = new();
    /// <summary>
    /// Titles passed to VideoStarted, one per started video.
    /// </summary>
    private readonly List<string?> gestartet = new();

    public VideoListTests() => Services.AddSingleton(new DMSHttpClient(new HttpClient()));

    /// <summary>
    /// ModulDokumentId is the title length, so titles of different lengths get different ids;
    /// abInTagen shifts DatumVon (by default 10 days ago, so open), datei false marks the MP4
    /// missing, and Dauer of 10 minutes equals the 600-second Duration Ereignis reports.
    /// </summary>
    private static ModulDokumenteViewModel Video(string titel, int abInTagen = -10, bool datei = true) => new()
    {
        ModulDokumentId = titel.Length, Titel = titel, DatumVon = DateTime.Today.AddDays(abInTagen), DateiVorhandenMP4 = datei,
        DateiVorhandenMP3 = true, VirtualFilePathMP3 = $"media/{titel}.mp3", VirtualFilePathMP4 = $"media/{titel}.mp4", Dauer = TimeSpan.FromMinutes(10)
    };

    /// <summary>
    /// Tracking is on here, unlike in the module tests; the position callback reads
    /// DokumentPosition with .Value, so a report without a position would throw inside the test.
    /// </summary>
    private IRenderedComponent<VideoList> RenderListe(List<ModulDokumenteViewModel> videos, CampusRolle rolle = CampusRolle.Teilnehmer, A1SettingsCollection? settings = null) =>
        Render<VideoList>(p => p
            .Add(x => x.OnlineVorlesungen, videos)
            .Add(x => x.Rolle, rolle)
            .Add(x => x.Settings, settings)
            .Add(x => x.DefaultPosterPath, "img/poster.png")
            .Add(x => x.TrackingEnabled, true)
            .Add(x => x.VideoStarted, (ModulDokumenteViewModel d) => gestartet.Add(d.Titel))
            .Add(x => x.DokumentPositionChanged, (ModulDokumenteViewModel d) => gemeldet.Add(d.DokumentPosition!.Value.TotalSeconds)));

    /// <summary>Starts the first card's video and returns what blazored-video.js would call back.</summary>
    private DotNetObjectReference<BlazoredVideo> Abspielen(IRenderedComponent<VideoList> cut)
    {
        // Find returns the first Start tile, so it is always the first card's video that starts.
        cut.Find("div[title=Start]").Click();
        cut.WaitForElement(".k-window video", TimeSpan.FromSeconds(5));
        // Exactly one registration is expected for the single player that opened.
        cut.WaitForAssertion(() => Assert.Single(JSInterop.Invocations["blazoredVideoStandIn.register"]), TimeSpan.FromSeconds(5));
        // The first argument of that call is the component's DotNetObjectReference, cast back so
        // tests can call OnVideoEvent on it directly.
        return (DotNetObjectReference<BlazoredVideo>)JSInterop.Invocations["blazoredVideoStandIn.register"][0].Arguments[0]!;
    }

    private static Task Ereignis(IRenderedComponent<VideoList> cut, DotNetObjectReference<BlazoredVideo> video, string name, double sekunden) =>
        cut.InvokeAsync(() => video.Value.OnVideoEvent(name, new VideoState { CurrentTime = sekunden, Duration = 600 }));

    [Fact]
    public async Task Cards_show_available_locked_and_missing_lectures_and_playing_reports_the_position()
    {
        var settings = new A1SettingsCollection { AnzahlTageDownloadVorVersandDatum = 3 };
        // Statik is open, Dynamik is dated 10 days ahead, and Kinematik has no MP4.
        var cut = RenderListe(new() { Video("Statik"), Video("Dynamik", abInTagen: 10), Video("Kinematik", datei: false) }, settings: settings);

        var karten = cut.FindAll("div.k-card");
        // With 3 days of early access, an item dated 10 days ahead opens in 10 − 3 = 7 days, hence
        // today plus 7.
        Assert.Contains($"Verfügbar ab {DateTime.Today.AddDays(7):dd.MM.yyyy}", karten[1].TextContent);
        Assert.Contains("Die Online-Vorlesung steht aktuell nicht zur Verfügung", karten[2].TextContent);

        var video = Abspielen(cut);
        // Starting the player fires VideoStarted once, with the title.
        Assert.Equal(new[] { "Statik" }, gestartet);
        Assert.Equal("media/Statik.mp4", cut.Find(".k-window video source").GetAttribute("src"));

        await Ereignis(cut, video, "play", 60);
        // A play event at 60 seconds is reported once.
        Assert.Equal(new[] { 60d }, gemeldet);
        // The card shows 60 of 600 seconds as 10 percent and the elapsed time as 00:01:00.
        cut.WaitForAssertion(() => Assert.Equal("10", cut.Find("div.k-card [role=progressbar]").GetAttribute("aria-valuenow")));
        Assert.Equal("00:01:00", cut.Find("div.k-card .k-progress-status").TextContent.Trim());
    }

    [Fact]
    public async Task Resumes_at_the_saved_position_and_reports_on_play_and_more_than_10_seconds_past_the_last_report()
    {
        var statik = Video("Statik");
        statik.DokumentPosition = TimeSpan.FromSeconds(30);
        var cut = RenderListe(new() { statik });
        var video = Abspielen(cut);

        // On loadeddata the component seeks element video1 to the saved 30 seconds through the
        // VideoTimeChange JS call.
        await Ereignis(cut, video, "loadeddata", 0);
        Assert.Equal(new object[] { "video1", 30d }, JSInterop.Invocations["VideoTimeChange"].Single().Arguments);
        await Ereignis(cut, video, "play", 30);
        // Traced: play at 30 reports 30; 35 and 40 are at most 10 past it and are skipped; 41 is
        // 11 past and reported; 45 and 51 are within 10 of 41; 52 is 11 past and reported; 38 lies
        // behind the last report and is skipped, so 40 being skipped shows the gap must exceed 10.
        foreach (var sekunden in new[] { 35d, 40, 41, 45, 51, 52, 38 })
            await Ereignis(cut, video, "timeupdate", sekunden);

        Assert.Equal(new[] { 30d, 41, 52 }, gemeldet);
    }

    [Theory]
    [InlineData("Video", CampusRolle.Teilnehmer, 3, 2, null)]
    [InlineData("Video", CampusRolle.Teilnehmer, 3, 5, 2)]
    [InlineData("Video", CampusRolle.Teilnehmer, null, 5, 2)] // without settings the item opens 3 days before its date
    [InlineData("Video", CampusRolle.Dozent, 3, 30, null)]
    [InlineData("Podcast", CampusRolle.Teilnehmer, 3, 5, 2)]
    [InlineData("Podcast", CampusRolle.Teilnehmer, null, 5, 2)]
    [InlineData("Podcast", CampusRolle.Mitarbeiter, 3, 30, null)]
    public void Media_become_available_the_set_days_before_their_date_except_for_staff(string liste, CampusRolle rolle, int? tageVorher, int abInTagen, int? gesperrtBisInTagen)
    {
        // A null tageVorher leaves Settings null, which the rows marked in the data above cover.
        var settings = tageVorher is int t ? new A1SettingsCollection { AnzahlTageDownloadVorVersandDatum = t } : null;
        var items = new List<ModulDokumenteViewModel> { Video("Statik", abInTagen) };
        // PodcastList gets no tracking callbacks, since only its markup is checked.
        var markup = liste == "Video"
            ? RenderListe(items, rolle, settings).Markup
            : Render<PodcastList>(p => p.Add(x => x.Podcasts, items).Add(x => x.Rolle, rolle).Add(x => x.Settings, settings)).Markup;

        // A lock shows the opening date; otherwise an open video shows its Start tile and an open
        // podcast its MP3 path.
        if (gesperrtBisInTagen is int tage)
            Assert.Contains($"Verfügbar ab {DateTime.Today.AddDays(tage):dd.MM.yyyy}", markup);
        else
            Assert.Contains(liste == "Video" ? "title=\"Start\"" : "media/Statik.mp3", markup);
    }
}
