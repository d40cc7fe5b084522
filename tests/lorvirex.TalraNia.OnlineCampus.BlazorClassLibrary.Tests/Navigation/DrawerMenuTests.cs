/*
 * Checks the drawer menu and the NavigationService that builds it: which entries each kind of user
 * sees per platform and account, which entry is selected for the current URL, how sections expand
 * and where clicks lead. Menu structures are compared as strings built by Describe, and a rendered
 * drawer is toggled with ToogleMenu before its items are read. AppDocumentService takes the place
 * of the document service, reporting a non-web environment and counting device actions, so custom
 * items can be checked without navigation.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.Services;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Bildungspartner;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Revision;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Navigation;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Services;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Navigation;

public class DrawerMenuTests : CampusTestContext
{
    /// <summary>
    /// Every feature flag is set, so only kontaktId and the platform change the menu; the Theory
    /// below shows kontaktId 0 versus 5 on the same platform giving different menus.
    /// </summary>
    private static BildungspartnerViewModel Partner(int kontaktId = 0) => new()
    {
        BildungspartnerKontaktId = kontaktId, HasAzubis = true, HasDokumente = true, HasOffeneVertrage = true,
        IsKontigentUser = false, FreigabeJoborama = true,
    };

    /// <summary>
    /// Joins top-level texts with "|" and lists children in brackets, so a Service item with
    /// children A and B gives "Service[A,B]"; the leading "|" in expectations comes from a first
    /// item whose text is empty.
    /// </summary>
    private static string Describe(List<DrawerItem> menu) => string.Join("|", menu.Select(i =>
        i.Text + (i.Children.Any() ? "[" + string.Join(",", i.Children.Select(c => c.Text)) + "]" : "")));

    /// <summary>
    /// Resolved from the test container on each access, so all tests use the registered
    /// NavigationService.
    /// </summary>
    private NavigationService Navigation => Services.GetRequiredService<NavigationService>();

    private IRenderedComponent<DrawerMenu> RenderOpenMenu(Action<ComponentParameterCollectionBuilder<DrawerMenu>> parameters)
    {
        var cut = Render<DrawerMenu>(parameters);
        // Toggles the drawer once after rendering, through InvokeAsync so the state change runs on
        // the renderer's dispatcher.
        cut.InvokeAsync(() => cut.Instance.ToogleMenu());
        return cut;
    }

    /// <summary>
    /// Picks the first item whose trimmed text equals the given text exactly.
    /// </summary>
    private static void ClickItem(IRenderedComponent<DrawerMenu> cut, string text)
        => cut.FindAll("li.k-drawer-item").First(li => li.TextContent.Trim() == text).Click();

    [Fact]
    public void Drawer_selects_and_expands_the_current_page_expands_a_section_on_click_and_navigates()
    {
        var nav = Services.GetRequiredService<NavigationManager>();
        // Navigating before rendering lets the drawer pick its selected item from the current URL.
        nav.NavigateTo("/module");
        var cut = RenderOpenMenu(p => p.Add(x => x.Plattform, "IST").Add(x => x.Bildungspartner, Partner()));

        // /module selects Schulmaterial, and its section Organisation is already expanded, so its
        // four children appear in the list below.
        Assert.Equal("Schulmaterial", cut.Find("li.k-state-selected").TextContent.Trim());
        var texts = () => cut.FindAll("li.k-drawer-item").Select(li => li.TextContent.Trim()).ToList();
        Assert.Equal(new[] { "", "Organisation", "Teilnehmer:innen", "Termine", "Prüfungsleistungen", "Schulmaterial", "Service", "Anmeldungen", "Jobbörse", "Support" }, texts());

        ClickItem(cut, "Service");
        // Clicking Service expands it and Organisation collapses, so in this trace only one
        // section is open at a time.
        Assert.Equal(new[] { "", "Organisation", "Service", "Nutzer", "Zahlungsverlauf", "News", "Dokumente", "Anmeldungen", "Jobbörse", "Support" }, texts());

        ClickItem(cut, "Zahlungsverlauf");
        // A plain child item navigates; Zahlungsverlauf leads to /zahlungen.
        Assert.EndsWith("/zahlungen", nav.Uri);

        nav.NavigateTo("/anmeldung");
        // A second drawer rendered at /anmeldung selects Anmeldung and expands Anmeldungen, which
        // exposes Offene Verträge.
        var anmeldung = RenderOpenMenu(p => p.Add(x => x.Plattform, "IST").Add(x => x.Bildungspartner, Partner()));
        Assert.Equal("Anmeldung", anmeldung.Find("li.k-state-selected").TextContent.Trim());
        Assert.Contains("Offene Verträge", anmeldung.FindAll("li.k-drawer-item").Select(li => li.TextContent.Trim()));
    }

    [Fact]
    public void Custom_items_run_their_actions_instead_of_navigating()
    {
        var device = new AppDocumentService();
        // Registered before the first render in this test, since bUnit refuses services added
        // after rendering.
        Services.AddSingleton<IDocumentService>(device);
        var joborama = 0;
        var partner = RenderOpenMenu(p => p.Add(x => x.Plattform, "IST").Add(x => x.Bildungspartner, Partner())
            .Add(x => x.OnJoboramaClicked, () => joborama++));
        ClickItem(partner, "Jobbörse");
        // Jobbörse runs OnJoboramaClicked once instead of leading to a page.
        Assert.Equal(1, joborama);

        var teilnehmer = RenderOpenMenu(p => p.Add(x => x.Plattform, "IST")
            .Add(x => x.Teilnehmer, new CampusTeilnehmerViewModel { CurrentKurs = new KursBaseViewModel { KursKey = "K1" } }));
        ClickItem(teilnehmer, "Downloads");
        ClickItem(teilnehmer, "Healthy Habits");
        // Downloads called LoadDownloadsView once and Healthy Habits opened one URI through
        // OpenUri.
        Assert.Equal(1, device.DownloadsViews);
        Assert.Single(device.OpenedUris);
        // The URI still ends with "/", so neither click navigated.
        Assert.EndsWith("/", Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Theory]
    [InlineData("IST", 0, "|Organisation[Teilnehmer:innen,Termine,Prüfungsleistungen,Schulmaterial]|Service[Nutzer,Zahlungsverlauf,News,Dokumente]|Anmeldungen[Anmeldung,Offene Verträge]|Jobbörse|Support")]
    [InlineData("IST", 5, "|Organisation[Teilnehmer:innen,Termine,Prüfungsleistungen,Schulmaterial]|Service[Zahlungsverlauf,News]|Support")]
    [InlineData("DORBEDEX", 5, "|Organisation[Teilnehmer,Termine,Prüfungsleistungen,Schulmaterial]|Bewerberdatenbank|Offene Verträge|Service[Zahlungsverlauf,Dokumente]|Support")]
    [InlineData("ABC", 0, "|Organisation[Teilnehmer,Termine,Prüfungsleistungen,Schulmaterial]|Service[Einstellungen,Dokumente]|Support")]
    public void Partner_menu_follows_platform_and_account(string plattform, int kontaktId, string expected)
        => Assert.Equal(expected, Describe(Navigation.BuildNavigation(Partner(kontaktId), plattform)));

    [Theory]
    [InlineData("IST", true, CampusRolle.Student, "a", true, true, "|Module|Termine|Leistungen|Üben|Profil|Specials|Datenbanken|Community|Hilfe|Healthy Habits|Downloads|Support|Anmeldecenter")]
    [InlineData("IST", true, CampusRolle.Student, "m", true, true, "|Support")]
    [InlineData("IST", true, CampusRolle.Studienbetrieb, "a", true, true, "|Module|Über Uns|Anmeldecenter")]
    [InlineData("DORBEDEX", false, CampusRolle.Student, "m", true, true, "|Studienverlauf|Termine|Leistungen|Üben|Profil|Zahlungsverlauf|Organisationsunterlagen|IST-Specials|Community[Ansprechpartner,Teilnehmer,News]|Downloads|Support|Anmeldecenter")]
    [InlineData("ABC", false, CampusRolle.Student, "a", false, false, "|Studienverlauf|Termine|Leistungen|Üben|Profil|Community|Support|Anmeldecenter")]
    public void Participant_menu_follows_platform_role_status_and_flags(string plattform, bool modular, CampusRolle rolle, string status, bool app, bool specials, string expected)
    {
        // HasOffeneAkten, BereichId 9, HasLeistungen and CommunityFunktionen are the same in every
        // row, so only the theory parameters vary.
        var teilnehmer = new CampusTeilnehmerViewModel
        {
            HasOffeneAkten = true,
            CurrentKurs = new KursBaseViewModel { ModulareDarstellung = modular, Rolle = rolle, StatusId = status, BereichId = 9, HasLeistungen = true, CommunityFunktionen = true },
        };
        // specials is passed before app, the reverse of the theory's parameter order; ShowQuiz and
        // ShowAnmeldecenter are true in every row.
        Assert.Equal(expected, Describe(Navigation.BuildNavigation(teilnehmer, plattform, specials, app, ShowQuiz: true, ShowAnmeldecenter: true)));
    }

    [Fact]
    public void Lecturer_corrector_registration_only_and_missing_user_menus()
    {
        var dozent = new DozentenViewModel { HasModule = true, HasVeranstaltungen = true, HasEinladungen = true };
        // The same lecturer gets Datenbanken on one platform but not on the other.
        Assert.Equal("|Profil|Module|Termine|Einladungen|Datenbanken", Describe(Navigation.BuildNavigation(dozent, "IST")));
        Assert.Equal("|Profil|Module|Termine|Einladungen", Describe(Navigation.BuildNavigation(dozent, "DORBEDEX")));
        Assert.Equal("|Offene Korrekturen|Abgeschlossene Korrekturen|Archivierte Korrekturen", Describe(Navigation.BuildNavigation(new KorrektorViewModel(), "IST")));
        // An Anmeldecenter-only participant gets a single item leading to /anmeldecenter.
        Assert.Equal("/anmeldecenter", Navigation.BuildNavigation(new CampusTeilnehmerViewModel { IsAnmeldecenterOnly = true }, "IST").Single().Url);

        // A null user of each of the four kinds yields a one-item menu leading to "/".
        Assert.All(new[] { Navigation.BuildNavigation((BildungspartnerViewModel?)null, "IST"), Navigation.BuildNavigation((DozentenViewModel?)null, "IST"),
            Navigation.BuildNavigation((CampusTeilnehmerViewModel)null!, "IST"), Navigation.BuildNavigation((KorrektorViewModel)null!, "IST") },
            menu => Assert.Equal("/", menu.Single().Url));
    }

    /// <summary>The native app's document service: not the web, records the device actions.</summary>
    private sealed class AppDocumentService : IDocumentService
    {
        /// <summary>
        /// Empty accessors drop every handler, so these events never reach a subscriber.
        /// </summary>
        public event EventHandler<MaterialDownloadedEventArgs>? MaterialDownloaded { add { } remove { } }
        public event EventHandler<VideoProgressChangedEventArgs>? VideoProgressChanged { add { } remove { } }
        /// <summary>
        /// Counts LoadDownloadsView calls, which is how the Downloads click is observed.
        /// </summary>
        public int DownloadsViews { get; private set; }
        /// <summary>
        /// Each URI passed to OpenUri, in order, which is how the Healthy Habits click is observed.
        /// </summary>
        public List<Uri> OpenedUris { get; } = new();
        public bool IsWebEnvironment() => false;
        public Task<List<string>> GetDownloads() => Task.FromResult(new List<string>());
        public Task LoadDownloadsView() { DownloadsViews++; return Task.CompletedTask; }
        /// <summary>
        /// Reports that nothing was opened externally.
        /// </summary>
        public Task<bool> LoadStudiumLhModulDokExtern(StudiumLhModulViewModel dokument) => Task.FromResult(false);
        public Task LoadDokumentExtern(DokumenteViewModel dokument, bool isModulDokument = true) => Task.CompletedTask;
        public Task LoadSkriptExtern(DomainLayer.Core.ViewModels.Veranstaltung.SeminarSkripteViewModel skript) => Task.CompletedTask;
        public Task OpenUri(Uri uri, bool inAppBrowser) { OpenedUris.Add(uri); return Task.CompletedTask; }
        /// <summary>
        /// Reports that no video was shown externally.
        /// </summary>
        public Task<bool> ShowVideoExtern(ModulDokumenteViewModel dokument, bool nurTon) => Task.FromResult(false);
        public Task DownloadVideoExtern(ModulDokumenteViewModel dokument) => Task.CompletedTask;
    }
}
