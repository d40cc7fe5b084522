/*
 * Renders the podcast cards for a participant with three podcasts: one available, one starting in
 * ten days, and one without a file. It checks that they show an audio player, a lock date and the
 * missing notice respectively.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Modul;

public class PodcastListTests : CampusTestContext
{
    /// <summary>
    /// By default a podcast started ten days ago and lasts 12:30, which the card shows as 00:12:30.
    /// </summary>
    private static ModulDokumenteViewModel Podcast(string titel, int abInTagen = -10, bool datei = true) => new()
    {
        Titel = titel, DatumVon = DateTime.Today.AddDays(abInTagen), DateiVorhandenMP3 = datei,
        VirtualFilePathMP3 = $"media/{titel}.mp3", Dauer = new TimeSpan(0, 12, 30)
    };

    [Fact]
    public void Cards_show_an_audio_player_a_locked_date_or_the_missing_notice()
    {
        var cut = Render<PodcastList>(p => p
            .Add(x => x.Podcasts, new List<ModulDokumenteViewModel> { Podcast("Statik"), Podcast("Dynamik", abInTagen: 10), Podcast("Kinematik", datei: false) })
            .Add(x => x.Rolle, CampusRolle.Teilnehmer)
            .Add(x => x.Settings, new A1SettingsCollection { AnzahlTageDownloadVorVersandDatum = 3 }));

        var karten = cut.FindAll("div.k-card");
        Assert.Equal(3, karten.Count);
        Assert.Contains("00:12:30", karten[0].TextContent);
        var audio = karten[0].QuerySelector("audio")!;
        // The player uses VirtualFilePathMP3 and must not autoplay.
        Assert.Equal(("media/Statik.mp3", false), (audio.QuerySelector("source")!.GetAttribute("src"), audio.HasAttribute("autoplay")));
        // A start ten days ahead minus the three-day lead from the settings gives a shown date of
        // today plus seven.
        Assert.Contains($"Verfügbar ab {DateTime.Today.AddDays(7):dd.MM.yyyy}", karten[1].TextContent);
        Assert.Null(karten[1].QuerySelector("audio"));
        Assert.Contains("Der Podcast steht aktuell nicht zur Verfügung", karten[2].TextContent);
    }
}
