/*
 * Builds the drawer menu as an ordered list of DrawerItem entries, with one BuildNavigation
 * overload for each user view model: education partner, lecturer, participant and corrector. Each
 * overload starts a fresh list with a home entry. If the user object is null it returns just that
 * entry; otherwise it appends entries in display order, gated by flags on the view model, the
 * optional switches passed in and the platform string, where "IST" and "DORBEDEX" are the values
 * it branches on. Grouped sections use a Level 0 parent whose Level 1 children point back through
 * ParentItem. The only shared state is the injected icon class provider, so calls are independent
 * and may come in any order.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Bildungspartner;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Revision;
using lorvirex.TalraNia.DomainLayer.Core.Enums;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Services;
/// <summary>
/// Keeps no per-user state; every call builds and returns a new list, so a caller may change the
/// result without affecting later calls.
/// </summary>
public class NavigationService
{
    //dependencies
    private readonly FontAwesomeIconClasses _fontawesome;

    /// <summary>
    /// The icon provider supplies the CSS class strings for most menu icons; the partner menu sets
    /// its home icon as a literal class string instead.
    /// </summary>
    public NavigationService(FontAwesomeIconClasses fontawesome)
    {
        this._fontawesome = fontawesome;
    }


    /// <summary>
    /// Das gesamte Menü für den Bildungspartner zusammenbauen. 
    /// Die Rechte sind in dem Bildungspartner-Objekt enthalten, daher kann anhand dessen die Menge der Unterpunkte bestimmt werden.
    /// </summary>
    /// <param name="bildungspartner"></param>
    /// <param name="plattform"></param>
    /// <returns></returns>
    public List<DrawerItem> BuildNavigation(BildungspartnerViewModel? bildungspartner, string plattform)
    {
        // Der Baum wird von unten nach oben aufgebaut. Weil der Baum aber in der Reihenfolge der Elemente auch die Anzeigereihenfolge ergibt, bleibt das Ergebnis wie gewünscht.
        List<DrawerItem> navigation = new List<DrawerItem>();

        // Es gibt noch keine Navigation, daher gerne eine Startseite anzeigen.
        DrawerItem homepage = new DrawerItem() { Text = "", IconClassField = "fa-thin fa-home", Url = "/" };
        // The home entry goes in first so it heads every menu and is still present on the early
        // return for a null partner.
        navigation.Add(homepage);

        // Ohne Bildungspartner macht der Rest des Baums keinen Sinn.
        if (bildungspartner is null)
        {
            // A null partner yields a one-element list holding only the home entry.
            return navigation;
        }
       
        // Sektion: Organisation
        DrawerItem organisationsLeiste = new DrawerItem() { Text = "Organisation", Url = "" };
        // Children are collected in a separate list so the Organisation parent is appended only if
        // at least one child was produced.
        List<DrawerItem> organisationsLeistenItems = new List<DrawerItem>();

        if (bildungspartner.HasAzubis)
        {
            // HasAzubis gates two separate blocks so the report entries fall between them.
            // Example: HasAzubis true and both report flags false gives Teilnehmer, Termine,
            // Prüfungsleistungen, Schulmaterial. On IST the first label reads "Teilnehmer:innen".
            organisationsLeistenItems.Add(new DrawerItem() { Text = (plattform == "IST" ? "Teilnehmer:innen" : "Teilnehmer"), Url = "/teilnehmer", Level = 1, ParentItem = organisationsLeiste });
        }
        if (bildungspartner.HasAusbildungsnachweise)
        {
            organisationsLeistenItems.Add(new DrawerItem() { Text = "Ausbildungsnachweise", Url = "/ausbildungsnachweise", Level = 1, ParentItem = organisationsLeiste });
        }
        if (bildungspartner.HasPraxisberichte)
        {
            organisationsLeistenItems.Add(new DrawerItem() { Text = "Praxisberichte", Url = "/praxisberichte", Level = 1, ParentItem = organisationsLeiste });
        }
        if (bildungspartner.HasAzubis)
        {
            // These three entries share the HasAzubis condition with the first one but are added
            // after Ausbildungsnachweise and Praxisberichte to keep that display order.
            organisationsLeistenItems.Add(new DrawerItem() { Text = "Termine", Url = "/termine", Level = 1, ParentItem = organisationsLeiste });
            organisationsLeistenItems.Add(new DrawerItem() { Text = "Prüfungsleistungen", Url = "/leistungen", Level = 1, ParentItem = organisationsLeiste });
            organisationsLeistenItems.Add(new DrawerItem() { Text = "Schulmaterial", Url = "/module", Level = 1, ParentItem = organisationsLeiste });
        }

        // With no permitted children the Organisation section is left out entirely rather than
        // shown empty.
        if (organisationsLeistenItems.Any())
        {
            organisationsLeiste.Children = organisationsLeistenItems;
            navigation.Add(organisationsLeiste);
        }

        // Sektion: Anmeldungen
        if (plattform == "DORBEDEX" && bildungspartner.IsKontigentUser == false)
        {
            // On DORBEDEX these entries are top-level items with no parent or Level; the
            // Bewerberdatenbank entry requires IsKontigentUser to be false.
            DrawerItem bewerberdatenbank = new DrawerItem() { Text = "Bewerberdatenbank", Url = "/bewerberdatenbank" };
            navigation.Add(bewerberdatenbank);
        }

        if (plattform == "DORBEDEX" && bildungspartner.HasOffeneVertrage)
        {
            // The same contract URLs appear on IST too, but there they are Level 1 children of the
            // Anmeldungen section built further down.
            DrawerItem offeneVertraege = new DrawerItem() { Text = "Offene Verträge", Url = "/vertraege" };
            navigation.Add(offeneVertraege);
        }

        if (plattform == "DORBEDEX" && bildungspartner.HasAbgeschlosseneVertraege)
        {
            DrawerItem abgeschlosseneVertraege = new DrawerItem() { Text = "Abgeschlossene Verträge", Url = "/abgeschlossene-vertraege" };
            navigation.Add(abgeschlosseneVertraege);
        }


        //sektion: service
        DrawerItem serviceLeiste = new DrawerItem() { Text = "Service", Url = "" };
        List<DrawerItem> serviceLeistenItems = new List<DrawerItem>();

        // BildungspartnerKontaktId being zero or negative also gates Dokumente on IST, the
        // Anmeldungen children and Jobbörse. On IST the label is "Nutzer", otherwise
        // "Einstellungen".
        if (bildungspartner.BildungspartnerKontaktId <= 0)
        {
            serviceLeistenItems.Add(new DrawerItem() { Text = (plattform == "IST" ? "Nutzer" : "Einstellungen"), Url = "/einstellungen", Level = 1, ParentItem = serviceLeiste });
        }
        if (bildungspartner.HasAnsprechpartner)
        {
            serviceLeistenItems.Add(new DrawerItem() { Text = "Ansprechpartner", Url = "/ansprechpartner", Level = 1, ParentItem = serviceLeiste });
        }
        // Any platform value other than the two checked here gets no Zahlungsverlauf entry.
        if (plattform == "IST" || plattform == "DORBEDEX")
        {
            serviceLeistenItems.Add(new DrawerItem() { Text = "Zahlungsverlauf", Url = "/zahlungen", Level = 1, ParentItem = serviceLeiste });
        }
        if (plattform == "IST")
        {
            serviceLeistenItems.Add(new DrawerItem() { Text = "News", Url = "/newsbuero", Level = 1, ParentItem = serviceLeiste });
        }
        // Dokumente needs HasDokumente plus either a KontaktId of zero or below or the DORBEDEX
        // platform. Example: KontaktId 5 with HasDokumente true shows it on DORBEDEX but not on
        // IST.
        if (bildungspartner.BildungspartnerKontaktId <= 0 || plattform == "DORBEDEX")
        {
            if (bildungspartner.HasDokumente)
            {
                serviceLeistenItems.Add(new DrawerItem() { Text = "Dokumente", Url = "/dokumente", Level = 1, ParentItem = serviceLeiste });
            }
        }
        if (bildungspartner.HasAccountManagement)
        {
            serviceLeistenItems.Add(new DrawerItem() { Text = "Zusatzaccounts", Url = "/zusatzaccounts", Level = 1, ParentItem = serviceLeiste });
        }

     

        // The children are attached before the count check, unlike Organisation, but the parent
        // still only enters the menu when the count is above zero.
        serviceLeiste.Children = serviceLeistenItems;
        if (serviceLeiste.Children.Count > 0) // Der Service ist kein Plichtpunkt und soll nur angezeigt werden, wenn er wenig überraschend auch Unterpunkte haben wird.
        {
            navigation.Add(serviceLeiste);
        }

        // Sektion: Anmeldungen
        if (plattform == "IST")
        {
            // Children go straight into the parent's Children collection instead of a separate
            // list.
            DrawerItem anmeldeLeiste = new DrawerItem() { Text = "Anmeldungen", Url = "" };
            if (bildungspartner.BildungspartnerKontaktId <= 0)
            {
                var anmeldung = new DrawerItem() { Text = "Anmeldung", Url = "/anmeldung", Level = 1, ParentItem = anmeldeLeiste };

                // Anmeldung is always added inside this branch. That makes the count check below
                // equivalent to the KontaktId condition.
                anmeldeLeiste.Children.Add(anmeldung);
                if (bildungspartner.HasOffeneVertrage)
                {
                    var offeneVertraege = new DrawerItem() { Text = "Offene Verträge", Url = "/vertraege", Level = 1, ParentItem = anmeldeLeiste };
                    anmeldeLeiste.Children.Add(offeneVertraege);
                }
                if (bildungspartner.HasAbgeschlosseneVertraege)
                {
                    var abgeschlosseneVertraege = new DrawerItem() { Text = "Abgeschlossene Verträge", Url = "/abgeschlossene-vertraege", Level = 1, ParentItem = anmeldeLeiste };
                    anmeldeLeiste.Children.Add(abgeschlosseneVertraege);
                }
            }

            // With a KontaktId above zero no child was added, so the section is skipped.
            if (anmeldeLeiste.Children.Count > 0)
            {
                navigation.Add(anmeldeLeiste);
            }
        }

        if (plattform == "IST" && bildungspartner.BildungspartnerKontaktId <= 0 && bildungspartner.FreigabeJoborama == true)
        {
            // Jobbörse has the placeholder Url "#" and is identified by CustomAction instead of a
            // route. It needs IST, a KontaktId of zero or below and FreigabeJoborama set to true.
            var jobbörse = new DrawerItem() { CustomAction = "Joborama", Text = "Jobbörse", Url = "#" };
            navigation.Add(jobbörse); //Jobbörse
        }
        

        /// Support/Hilfe
        DrawerItem support = new DrawerItem() { Text = "Support", Url = "/support" };
        // Support is appended unconditionally, so it always closes the menu of a non-null partner.
        navigation.Add(support);

        return navigation;
    }
    
    /// <summary>
    /// Das gesamte Menü für dozenten zusammenbauen.
    /// </summary>
    /// <param name="dozent"></param>
    /// <param name="plattform"></param>
    /// <returns></returns>
    public List<DrawerItem> BuildNavigation(DozentenViewModel? dozent, string plattform)
    {
        // Der Baum wird von unten nach oben aufgebaut. Weil der Baum aber in der Reihenfolge der Elemente auch die Anzeigereihenfolge ergibt, bleibt das Ergebnis wie gewünscht.
        List<DrawerItem> navigation = new List<DrawerItem>();

        // Es gibt noch keine Navigation, daher gerne eine Startseite anzeigen.
        DrawerItem homepage = new DrawerItem() { Text = "", IconClassField = _fontawesome.Home, Url = "/" };
        // Unlike the participant menu, lecturer icons are used without the " me-0" suffix.
        navigation.Add(homepage);

        // Ohne Dozent macht der Rest des Baums keinen Sinn.
        if (dozent is null)
        {
            // A null lecturer yields only the home entry.
            return navigation;
        }
        /// Profil
        DrawerItem profil = new DrawerItem() { Text = "Profil", Url = "/profil", IconClassField = _fontawesome.User };
        // Profil is always shown; the following entries depend on the lecturer's flags, and
        // Datenbanken appears on IST only.
        navigation.Add(profil);

        if (dozent.HasModule)
        {
            DrawerItem module = new DrawerItem() { Text = "Module", Url = "/module", IconClassField = _fontawesome.Module };
            navigation.Add(module);
        }

        if (dozent.HasVeranstaltungen)
        {
            DrawerItem termine = new DrawerItem() { Text = "Termine", Url = "/termine", IconClassField = _fontawesome.Termine };
            navigation.Add(termine);
        }

        if (dozent.HasEinladungen)
        {
            var einladungen = new DrawerItem() { Text = "Einladungen", Url = "/einladungen", IconClassField = _fontawesome.Einladungen };
            navigation.Add(einladungen);
        }

        if (plattform == "IST")
        {
            var datenbanken = new DrawerItem() { Text = "Datenbanken", Url = "/datenbanken",  IconClassField = _fontawesome.Datenbanken };
            navigation.Add(datenbanken);
        }
        return navigation;
    }
    /// <summary>
    /// Das gesamte Menü für den teilnehmer zusammenbauen. 
    /// </summary>
    /// <param name="teilnehmer"></param>
    /// <param name="plattform"></param>
    /// <returns></returns>
    public List<DrawerItem> BuildNavigation(CampusTeilnehmerViewModel teilnehmer, string plattform, bool showSpecials = false, bool IsApp = false, bool ShowQuiz = false, bool ShowAnmeldecenter = false)
    {
        // Der Baum wird von unten nach oben aufgebaut. Weil der Baum aber in der Reihenfolge der Elemente auch die Anzeigereihenfolge ergibt, bleibt das Ergebnis wie gewünscht.
        List<DrawerItem> navigation = new List<DrawerItem>();
        
        // This check runs before the home entry is built. Such a participant gets a single
        // home-icon entry whose Url is /anmeldecenter rather than "/". The null-conditional lets a
        // null participant fall through to the home-only return below.
        if (teilnehmer?.IsAnmeldecenterOnly == true)
        {
            navigation.Add(new DrawerItem() { Text = "", IconClassField = _fontawesome.Home, Url = "/anmeldecenter" });
            return navigation;
        }
        // Es gibt noch keine Navigation, daher gerne eine Startseite anzeigen.
        DrawerItem homepage = new DrawerItem() { Text = "", IconClassField = _fontawesome.Home, Url = "/" };
        // For every other participant the home entry leads the menu.
        navigation.Add(homepage);

        // Ohne Teilnehmer macht der Rest des Baums keinen Sinn.
        if (teilnehmer is null)
        {
            // A null participant yields only the home entry.
            return navigation;
        }

        // Bei IST, sobald ein Abrecheungsstatus oder ein zu schßiendes Prozess muss das Dashboard-Menü nur die Startseite und den Support zeigen
        if (plattform == "IST")
        {
            // IsAlumni must be exactly false; a null CurrentKurs gives null here, so the block is
            // skipped. StatusId "m" or "o" cuts the menu to home plus Support.
            if(teilnehmer.CurrentKurs?.IsAlumni==false)
            {
            if (teilnehmer.CurrentKurs?.StatusId=="m" || teilnehmer.CurrentKurs?.StatusId == "o" )
                {
                    navigation.Add(new DrawerItem() { Text = "Support", Url = "/support", IconClassField = _fontawesome.Support + " me-0" });
                    return navigation;
                }
            }
        }
        

        //ist es ein modularer Kurs oder ein herkömmlicher Kurs?
        if (teilnehmer?.CurrentKurs?.ModulareDarstellung == true)
        
        {
            // A modular course links to /module. Any other case, including a null CurrentKurs,
            // goes to /Studienverlauf, which has a capital S. Both use the Module icon.
            DrawerItem module = new DrawerItem() { Text = "Module", Url = "/module", IconClassField = _fontawesome.Module + " me-0" };
            navigation.Add(module);

        }
        else
        {
            DrawerItem studienverlauf = new DrawerItem() { Text = "Studienverlauf", Url = "/Studienverlauf", IconClassField = _fontawesome.Module + " me-0" };
            navigation.Add(studienverlauf);
        }
        

        //im Studienbetrieb ist die Navigation anders
        if (teilnehmer == null || teilnehmer.CurrentKurs?.Rolle != CampusRolle.Studienbetrieb)
        {
            // This block runs for every role except Studienbetrieb; a null CurrentKurs makes the
            // role comparison unequal, so it counts as non-Studienbetrieb. Termine and Profil are
            // always included here.
            var termine = new DrawerItem() { Text = "Termine", Url = "/termine", IconClassField = _fontawesome.Termine + " me-0" };
            navigation.Add(termine);

            // HasLeistungen must be exactly true, so a null CurrentKurs hides Leistungen.
            if (teilnehmer?.CurrentKurs?.HasLeistungen == true)
            {
                var leistungen = new DrawerItem() { Text = "Leistungen", Url = "/leistungen", IconClassField = _fontawesome.Leistungen + " me-0" };
                navigation.Add(leistungen);
            }

            // Üben depends only on the ShowQuiz argument passed by the caller, not on course data.
            if (ShowQuiz)
            {
                var ueben = new DrawerItem() { Text = "Üben", Url = "/ueben", IconClassField = _fontawesome.Ueben + " me-0" };
                navigation.Add(ueben);
            }

            DrawerItem profil = new DrawerItem() { Text = "Profil", Url = "/profil", IconClassField = _fontawesome.User + " me-0" };
            navigation.Add(profil);
            // DORBEDEX adds two entries after Profil and gets its Community as a group further
            // down instead of the flat link.
            if (plattform == "DORBEDEX")
            {
                DrawerItem zahlungsverlauf = new DrawerItem() { Text = "Zahlungsverlauf", Url = "/zahlungsverlauf", IconClassField = _fontawesome.Zahlungsverlauf + " me-0" };
                navigation.Add(zahlungsverlauf);

                DrawerItem unterlagen = new DrawerItem() { Text = "Organisationsunterlagen", Url = "/profil/organisationsunterlagen", IconClassField = _fontawesome.Zahlungsverlauf + " me-0" };
                navigation.Add(unterlagen);
            }

            if (showSpecials)
            {
                // With showSpecials, IST participants whose BereichId is 9 get Specials plus
                // Datenbanken. Every other combination, DORBEDEX included, gets a single
                // "IST-Specials" entry at the same /specials URL.
                if (plattform == "IST" && teilnehmer?.CurrentKurs?.BereichId == 9)
                {
                    var specials = new DrawerItem() { Text = "Specials", Url = "/specials", IconClassField = _fontawesome.News + " me-0" };
                    navigation.Add(specials);

                    var datenbanken = new DrawerItem() { Text = "Datenbanken", Url = "/datenbanken", IconClassField = _fontawesome.Datenbanken + " me-0" };
                    navigation.Add(datenbanken);
                }
                else
                {
                    var istspecials = new DrawerItem() { Text = "IST-Specials", Url = "/specials", IconClassField = _fontawesome.News + " me-0" };
                    navigation.Add(istspecials);
                }
            }

            // Non-DORBEDEX platforms get Community as a flat link here; DORBEDEX gets the grouped
            // version further down, so Community never appears twice.
            if (plattform != "DORBEDEX")
            {
                var community = new DrawerItem() { Text = "Community", Url = "/community", IconClassField = _fontawesome.Users + " me-0" };
                navigation.Add(community);
            }
        }

        // Hilfe bauen, im Studienbetrieb als "Über Uns" mit Nutzer-Block-Icon, sonst mit Hilfe-Icon.
        if (plattform == "IST")
        {
            // On IST this entry is added for every role, including Studienbetrieb. Only the label
            // and icon switch, and the URL stays /hilfe.
            DrawerItem studienbetriebHilfe = new DrawerItem()
            {
                Text = (teilnehmer?.CurrentKurs?.Rolle == CampusRolle.Studienbetrieb ? "Über Uns" : "Hilfe") ,
                Url = "/hilfe", 
                IconClassField = (teilnehmer?.CurrentKurs?.Rolle == CampusRolle.Studienbetrieb ? _fontawesome.UsersRectangle + " me-0" : _fontawesome.Help + " me-0") 
            };
            navigation.Add(studienbetriebHilfe);
        }



        //im DORBEDEX-Campus hängen sich noch Unterergebnisse an die Community an
        if (plattform == "DORBEDEX")
        {
            // The DORBEDEX Community parent has no Url and is added for every role.
            // Ansprechpartner and News are always children, so the group is never empty.
            // Teilnehmer is inserted between them when CommunityFunktionen is true.
            DrawerItem community = new DrawerItem() { Text = "Community", IconClassField = _fontawesome.Users, Level = 0 };
            DrawerItem ansprechpartner = new DrawerItem() { Text = "Ansprechpartner", Url = "/community/ansprechpartner", IconClassField = _fontawesome.User + " me-0", Level = 1, ParentItem = community };
            community.Children.Add(ansprechpartner);
            if (teilnehmer?.CurrentKurs?.CommunityFunktionen == true)
            {
                DrawerItem account = new DrawerItem() { Text = "Teilnehmer", Url = "/community/teilnehmer", IconClassField = _fontawesome.Users + " me-0", Level = 1, ParentItem = community };
                community.Children.Add(account);
            }
            DrawerItem news = new DrawerItem() { Text = "News", Url = "/news", IconClassField = _fontawesome.News + " me-0", Level = 1, ParentItem = community };
            community.Children.Add(news);

            navigation.Add(community);
        }

        // Downloads und Healthy Habits (in app)
        if (IsApp && (teilnehmer == null || teilnehmer.CurrentKurs?.Rolle != CampusRolle.Studienbetrieb))
            {
            if (plattform == "IST")
            {
                // App-only entries carry a CustomAction and no Url. Healthy Habits is IST-only,
                // while Downloads is added on every platform once the app and role conditions
                // hold.
                var healthyHabits = new DrawerItem() { Text = "Healthy Habits", CustomAction = "HealthyHabits", IconClassField = _fontawesome.HealthyHabits + " me-0" };
                navigation.Add(healthyHabits);
            }

            var downloads = new DrawerItem() { Text = "Downloads", CustomAction = "Downloads", IconClassField = _fontawesome.Download + " me-0" };
            navigation.Add(downloads);
        }


        // Studienbetrieb gets no Support entry. Example: an IST Studienbetrieb participant with a
        // non-modular course and no flags ends up with home, Studienverlauf and "Über Uns".
        if (teilnehmer == null || teilnehmer.CurrentKurs?.Rolle != CampusRolle.Studienbetrieb)
        { 
            /// Support/Hilfe
            DrawerItem support = new DrawerItem() { Text = "Support", Url = "/support", IconClassField = _fontawesome.Support + " me-0" };
            navigation.Add(support);
        }

        // Anmeldecenter needs both the ShowAnmeldecenter argument and HasOffeneAkten set to true.
        // It is placed after Support, as the last entry.
        if (ShowAnmeldecenter && teilnehmer?.HasOffeneAkten == true)
        {
            DrawerItem anmeldecenter = new DrawerItem() { Text = "Anmeldecenter", Url = "/anmeldecenter", IconClassField = _fontawesome.StudentAkteAnmeldecenter + " me-0" };
            navigation.Add(anmeldecenter);
        }
        
        // Example: IST, a normal role, non-modular, HasLeistungen false and all switches off gives
        // home, Studienverlauf, Termine, Profil, Community, Hilfe, Support.
        return navigation;
    }

    /// <summary>
    /// Das gesamte Menü für den Korrektor zusammenbauen.
    /// </summary>
    /// <param name="korrektor"></param>
    /// <param name="plattform"></param>
    /// <returns></returns>
    public List<DrawerItem> BuildNavigation(KorrektorViewModel korrektor, string plattform)
    {
        // Der Baum wird von unten nach oben aufgebaut. Weil der Baum aber in der Reihenfolge der Elemente auch die Anzeigereihenfolge ergibt, bleibt das Ergebnis wie gewünscht.
        List<DrawerItem> navigation = new List<DrawerItem>();
        
        // Es gibt noch keine Navigation, daher gerne eine Startseite anzeigen.
        DrawerItem homepage = new DrawerItem() { Text = "", IconClassField = _fontawesome.Home, Url = "/" };
        // The home entry heads the corrector menu as well.
        navigation.Add(homepage);
        
        // Ohne Korrektor macht der Rest des Baums keinen Sinn.
        if (korrektor is null)
        {
            // A null corrector yields only the home entry.
            return navigation;
        }
        // For a non-null corrector three fixed entries follow in this order, with no flag checks.
        DrawerItem offeneKorrekturen = new DrawerItem() { Text = "Offene Korrekturen", IconClassField = _fontawesome.OffeneVertraege, Url = "/offenekorrekturen" };
        navigation.Add(offeneKorrekturen);

        DrawerItem abgeschlosseneKorrekturen = new DrawerItem() { Text = "Abgeschlossene Korrekturen", IconClassField = _fontawesome.AbgeschlosseneVertraege, Url = "/abgeschlossenekorrekturen" };
        navigation.Add(abgeschlosseneKorrekturen);

        DrawerItem archivierteKorrekturen = new DrawerItem() { Text = "Archivierte Korrekturen", IconClassField = _fontawesome.Aktionen, Url = "/archiviertekorrekturen" };
        navigation.Add(archivierteKorrekturen);

        // The result always has either one entry or four.
        return navigation;
    }
}
