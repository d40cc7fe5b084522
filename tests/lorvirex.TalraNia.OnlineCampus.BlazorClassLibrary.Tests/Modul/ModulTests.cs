/*
 * Renders the module page and checks its tab strip: which tabs appear, the counts in brackets,
 * which tab is active, and that a booklet link reaches OnStudienmaterialClicked. Dok builds a
 * document that became available yesterday, with an external file name. RenderModul renders a
 * module for a role, Mitarbeiter by default, with empty settings and fixed poster and base paths.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1DMSWebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.Extensions.DependencyInjection;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Modul;

public class ModulTests : CampusTestContext
{
    /// <summary>
    /// Registered in the constructor, so each test's container holds a DMSHttpClient before the
    /// page is rendered.
    /// </summary>
    public ModulTests() => Services.AddSingleton(new DMSHttpClient(new HttpClient()));

    private static ModulDokumenteViewModel Dok(string titel, int typ) =>
        new() { Titel = titel, DokumentenTyp = typ, Dateiname = "https://lms.test/" + titel, DatumVon = DateTime.Today.AddDays(-1), DateiVorhandenMP4 = true };

    private readonly List<StudiumLhModulViewModel> geklickt = new();

    private IRenderedComponent<BlazorClassLibrary.Modul.Modul> RenderModul(ModulViewModel modul, CampusRolle rolle = CampusRolle.Mitarbeiter) =>
        Render<BlazorClassLibrary.Modul.Modul>(p => p
            .Add(x => x.ModulItem, modul)
            .Add(x => x.Rolle, rolle)
            .Add(x => x.OnStudienmaterialClicked, (StudiumLhModulViewModel lh) => geklickt.Add(lh))
            .Add(x => x.Settings, new A1SettingsCollection())
            .Add(x => x.DefaultPosterPath, "img/poster.png")
            .Add(x => x.BaseUrl, "https://campus.test"));

    private static string[] Reiter(IRenderedComponent<BlazorClassLibrary.Modul.Modul> cut) =>
        cut.FindAll("li[role=tab]").Select(li => li.TextContent.Trim()).ToArray();

    [Fact]
    public void Shows_only_the_non_empty_tabs_and_opens_the_first_of_them()
    {
        // The Einsendeaufgabe entry with LehrformId "e" must add no tab here.
        var cut = RenderModul(new ModulViewModel
        {
            ModulDokumente = { Dok("Webcast Knoten", 19), Dok("Vorlesung Träger", 10) },
            StudiumLehreinheiten = { new StudiumLhModulViewModel { Name = "Einsendeaufgabe", LehrformId = "e" } }
        });

        // The tab order follows the component, not the list: type 10's tab comes before type 19's.
        Assert.Equal(new[] { "Online-Vorlesungen [1]", "Webcasts [1]" }, Reiter(cut));
        // The first visible tab is active, and its content shows the matching document.
        Assert.Equal("Online-Vorlesungen [1]", cut.Find("li.k-active").TextContent.Trim());
        Assert.Contains("Vorlesung Träger", cut.Find("div.k-tabstrip-content.k-active").TextContent);
    }

    /// <summary>
    /// The same type 7 lands in Arbeitsmaterialien for Mitarbeiter but in the module-information
    /// tab for Testphase.
    /// </summary>
    [Theory]
    [InlineData(11, CampusRolle.Mitarbeiter, "Webbased-Training [1]")]
    [InlineData(7, CampusRolle.Mitarbeiter, "Arbeitsmaterialien [1]")]
    [InlineData(7, CampusRolle.Testphase, "Aktuelle Informationen zu Ihrem Modul [1]")]
    public void A_single_kind_of_material_gets_the_active_tab(int typ, CampusRolle rolle, string reiter)
    {
        var cut = RenderModul(new ModulViewModel { ModulDokumente = { Dok("Material", typ) } }, rolle);

        Assert.Equal(new[] { reiter }, Reiter(cut));
        Assert.Contains("Material", cut.Find("div.k-tabstrip-content.k-active").TextContent);
    }

    [Fact]
    public void A_booklet_link_raises_OnStudienmaterialClicked()
    {
        var heft = new StudiumLhModulViewModel { Name = "Statik", LehrformId = "l", DateiVorhanden = true, VirtualFilePath = "hefte/statik.pdf" };
        var cut = RenderModul(new ModulViewModel { StudiumLehreinheiten = { heft } });

        // A booklet with LehrformId "l" yields the Lehreinheiten tab.
        Assert.Equal(new[] { "Lehreinheiten [1]" }, Reiter(cut));
        cut.Find("a[href='hefte/statik.pdf']").Click();

        // The callback must get the very instance passed in, exactly once.
        Assert.Same(heft, Assert.Single(geklickt));
    }
}
