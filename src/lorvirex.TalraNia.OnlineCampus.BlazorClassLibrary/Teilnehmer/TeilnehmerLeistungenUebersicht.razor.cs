/*
 * Shows a participant's achievements grouped by assessment form, as a tab strip on wider screens
 * and as a panel bar with one section open at a time on small ones. The parent passes the
 * achievement list, settings and callbacks. Each category property filters that list anew whenever
 * it is read. OnParametersSetAsync rebuilds contentTemplateItems, which decides which tabs or
 * panels appear and in what order. Each tab or panel body is handed to TeilnehmerLeistungenContent
 * with every filtered list and callback. A media query sets isSmallDown, and the next render picks
 * the layout from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Webtest;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.Models.Core.Enums;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer
{
    /// <summary>
    /// Builds its markup in code through BuildRenderTree, so all rendering logic lives in this
    /// class.
    /// </summary>
    public class TeilnehmerLeistungenUebersicht : ComponentBase
    {
        /// <summary>
        /// When this is null, OnParametersSetAsync leaves contentTemplateItems as it was, and every
        /// category property returns an empty list.
        /// </summary>
        [Parameter, EditorRequired]
        public List<TeilnehmerLeistung> TeilnehmerLeistungen { get; set; }

        [Parameter, EditorRequired]
        public bool IsLoading { get; set; }

        [Parameter, EditorRequired]
        public bool IsHochschule { get; set; }

        [Parameter, EditorRequired]
        public bool UsePruefungsAnmeldung { get; set; }

        [Parameter, EditorRequired]
        public CampusRolle Rolle { get; set; }

        [Parameter, EditorRequired]
        public A1SettingsCollection Settings { get; set; }

        [Parameter, EditorRequired]
        public List<TeilnehmerAttestViewModel> TeilnehmerAttesteViewModel { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<int> OnDownloadAttest { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<TeilnehmerAttestViewModel> OnAddAttest { get; set; }

        [Parameter, EditorRequired]
        public string UploadSaveUrl { get; set; }

        /// <summary>
        /// Defaults to an empty list and is passed unchanged to the child content component.
        /// </summary>
        [Parameter, EditorRequired]
        public List<TeilnehmerUploadViewModel> Uploads { get; set; } = [];

        [Parameter, EditorRequired]
        public EventCallback<TeilnehmerUploadViewModel> OnUploadSubmitted { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<TeilnehmerUploadViewModel> OnMultiUploadFileUploaded { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<TeilnehmerLeistung> OnMultiUploadOpened { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<int> OnMultiUploadDeleted { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<int> OnMultiUploadSubmitted { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<int> OnShowErgebnis { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<TeilnehmerWebtestViewModel> OnStartWebtest { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<TeilnehmerLeistung> OnOpenKlausurBuchenEditor { get; set; }

        /// <summary>
        /// This is the only callback without EditorRequired. If the parent leaves it unset, the
        /// default EventCallback does nothing when invoked.
        /// </summary>
        [Parameter]
        public EventCallback OnOpenPruefungBuchenEditor { get; set; }

        /// <summary>
        /// Written only by the media query's OnChange callback. It starts false, so the first
        /// render uses the tab strip until the query reports a small screen.
        /// </summary>
        private bool isSmallDown { get; set; } = false;

        /// <summary>
        /// Kept in step with the tab strip through ActiveTabIndexChanged, so the chosen tab
        /// survives re-renders of this component.
        /// </summary>
        public int ActiveTabIndex { get; set; } = 0;

        /// <summary>
        /// Like every category property below, this runs a fresh Where over TeilnehmerLeistungen on
        /// each read and returns a new list. A null source yields an empty list rather than null.
        /// </summary>
        public List<TeilnehmerLeistung> Abschlussarbeiten => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Abschlußarbeit)?.ToList() ?? [];

        /// <summary>
        /// Keeps registered achievements dated on or before today plus MinFristTageAbmeldungKlausur
        /// days that are exams or bookable. For example, with today the 10th and a setting of 14,
        /// dates up to the 24th at midnight pass and the 25th does not. If Settings is null, the
        /// window ends today. Because the comparison is against midnight, an event at 09:00 on the
        /// last allowed day is excluded.
        /// </summary>
        public List<TeilnehmerLeistung> AngemeldeteLeistungen => TeilnehmerLeistungen?
            .Where(tl => tl.Angemeldet && 
            tl.DatumVeranstaltung <= DateTime.Today.AddDays(Settings?.MinFristTageAbmeldungKlausur ?? 0) &&
            (tl.LernzielForm == Lernzielform.Klausur || tl.Buchbar))?
            .ToList() ?? [];

        public List<TeilnehmerLeistung> Ausbildungsnachweise => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Ausbildungsnachweis)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Einsendearbeiten => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Einsendearbeit)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Fallstudien => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Fallstudie)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Hausarbeiten => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Hausarbeit)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Klausuren => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Klausur)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Lehrprobe => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Lehrprobe)?.ToList() ?? [];

        /// <summary>
        /// Selects the Lernplattform form and appears under the title "Lizenzen" in
        /// InitContentList.
        /// </summary>
        public List<TeilnehmerLeistung> Lizenzen => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Lernplattform)?.ToList() ?? [];

        public List<TeilnehmerLeistung> MuendlichePruefungen => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.MuendlichePruefung)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Praesentationen => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Praesentation)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Praxisphasen => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Praxisphase)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Projektarbeiten => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Projektarbeit)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Uebungsklausuren => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Uebungsklausur)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Unterrichtsentwuerfe => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.UnterrichtsentwurfUTE)?.ToList() ?? [];

        /// <summary>
        /// WebPruefung entries appear under the title "Webtests", while the WebTest entries below
        /// appear under "Tests".
        /// </summary>
        public List<TeilnehmerLeistung> Webpruefungen => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.WebPruefung)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Webtests => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.WebTest)?.ToList() ?? [];

        public List<TeilnehmerLeistung> Zertifikate => TeilnehmerLeistungen?.Where(tl => tl.LernzielForm == Lernzielform.Zertifikat)?.ToList() ?? [];

        /// <summary>
        /// Sequence numbers are fixed per source position so the renderer can diff frames. Changing
        /// the markup means keeping them unique and constant within each builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Emitted before the loading check so the media query stays mounted while loading and
            // keeps isSmallDown up to date.
            builder.OpenComponent<TelerikMediaQuery>(0);
            builder.AddComponentParameter(1, "Media", WindowBreakPoints.SmallDown);
            // Creating the callback with this as receiver re-renders this component after the
            // assignment, which switches the layout.
            builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<bool>(this, matches => isSmallDown = matches));
            builder.CloseComponent();

            // While loading, only a skeleton is shown and neither layout is built.
            if (IsLoading)
            {
                builder.OpenComponent<GridSkeleton>(3);
                builder.CloseComponent();
                return;
            }

            if (isSmallDown)
            {
                builder.OpenComponent<TelerikPanelBar>(4);
                // Only visible categories are listed, sorted by Id, so panel order follows the
                // fixed Ids from InitContentList.
                builder.AddComponentParameter(5, "Data", contentTemplateItems.Where(c => c.Visible).OrderBy(k => k.Id).ToList());
                // Single mode keeps at most one section open, which OnParametersSetAsync relies on
                // when it keeps only the first expanded item.
                builder.AddComponentParameter(6, "ExpandMode", PanelBarExpandMode.Single);
                builder.AddComponentParameter(7, "ExpandedItems", ExpandedItems);
                // Two-way binding stores the open section in ExpandedItems so it survives
                // re-renders and parameter updates.
                builder.AddComponentParameter(8, "ExpandedItemsChanged", EventCallback.Factory.Create<IEnumerable<object>>(this, value => ExpandedItems = value));
                builder.AddAttribute(9, "PanelBarBindings", (RenderFragment)(bindings =>
                {
                    bindings.OpenComponent<PanelBarBinding>(10);
                    // The template receives items as object, so the type check is needed before
                    // reading title, icon and count.
                    bindings.AddAttribute(11, "HeaderTemplate", (RenderFragment<object>)(context => header =>
                    {
                        if (context is ContentTemplateItem item)
                        {
                            header.OpenComponent<PanelBarHeaderTemplate>(12);
                            header.AddComponentParameter(13, "Title", item.Title);
                            header.AddComponentParameter(14, "IconCssClass", item.IconCssClass);
                            header.AddComponentParameter(15, "Anzahl", item.Count);
                            header.CloseComponent();
                        }
                    }));
                    // The panel body uses the same content renderer as the tab strip, so both
                    // layouts show identical content per category.
                    bindings.AddAttribute(16, "ContentTemplate", (RenderFragment<object>)(context => content =>
                    {
                        if (context is ContentTemplateItem item)
                        {
                            RenderLeistungenContent(content, item);
                        }
                    }));
                    bindings.CloseComponent();
                }));
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<TelerikTabStrip>(17);
            // Keeps the content of tabs already opened when switching between them.
            builder.AddComponentParameter(18, "PersistTabContent", true);
            builder.AddComponentParameter(19, "ActiveTabIndex", ActiveTabIndex);
            builder.AddComponentParameter(20, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, value => ActiveTabIndex = value));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(tabs =>
            {
                // Iterates the same visible, Id-ordered set as the panel bar.
                foreach (var item in contentTemplateItems.Where(t => t.Visible).OrderBy(f => f.Id))
                {
                    tabs.OpenComponent<TabStripTab>(22);
                    tabs.AddComponentParameter(23, "Title", item.Title);
                    // Always true here because hidden items are filtered out above.
                    tabs.AddComponentParameter(24, "Visible", item.Visible);
                    tabs.AddAttribute(25, "HeaderTemplate", (RenderFragment)(header =>
                    {
                        header.OpenComponent<TabStripHeaderTemplate>(26);
                        header.AddComponentParameter(27, "Title", item.Title);
                        header.AddComponentParameter(28, "IconCssClass", item.IconCssClass);
                        header.AddComponentParameter(29, "Anzahl", item.Count);
                        header.CloseComponent();
                    }));
                    tabs.AddAttribute(30, "Content", (RenderFragment)(content => RenderLeistungenContent(content, item)));
                    // Keying by Id lets tabs keep their identity when the visible set changes. For
                    // example, if Klausuren (Id 0) becomes empty, the Id 1 tab is matched by key
                    // rather than by position.
                    tabs.SetKey(item.Id);
                    tabs.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The attribute names must match the parameter names of TeilnehmerLeistungenContent,
        /// including the lowercase contentTemplateItem. Every category property is evaluated on
        /// each call, so each rendered tab or panel filters the full list once per category.
        /// </summary>
        private void RenderLeistungenContent(RenderTreeBuilder builder, ContentTemplateItem item)
        {
            builder.OpenComponent<TeilnehmerLeistungenContent>(0);
            // Tells the child which category this tab or panel shows. The lists passed alongside
            // cover all categories.
            builder.AddAttribute(1, "contentTemplateItem", item);
            builder.AddAttribute(2, "Abschlussarbeiten", Abschlussarbeiten);
            builder.AddAttribute(3, "AngemeldeteLeistungen", AngemeldeteLeistungen);
            builder.AddAttribute(4, "Ausbildungsnachweise", Ausbildungsnachweise);
            builder.AddAttribute(5, "Einsendearbeiten", Einsendearbeiten);
            builder.AddAttribute(6, "Fallstudien", Fallstudien);
            builder.AddAttribute(7, "Hausarbeiten", Hausarbeiten);
            builder.AddAttribute(8, "IsHochschule", IsHochschule);
            builder.AddAttribute(9, "Klausuren", Klausuren);
            builder.AddAttribute(10, "Lehrprobe", Lehrprobe);
            builder.AddAttribute(11, "Lizenzen", Lizenzen);
            builder.AddAttribute(12, "MuendlichePruefungen", MuendlichePruefungen);
            builder.AddAttribute(13, "OnAddAttest", OnAddAttest);
            builder.AddAttribute(14, "OnDownloadAttest", OnDownloadAttest);
            builder.AddAttribute(15, "OnMultiUploadFileUploaded", OnMultiUploadFileUploaded);
            builder.AddAttribute(16, "OnMultiUploadOpened", OnMultiUploadOpened);
            builder.AddAttribute(17, "OnMultiUploadDeleted", OnMultiUploadDeleted);
            builder.AddAttribute(18, "OnMultiUploadSubmitted", OnMultiUploadSubmitted);
            builder.AddAttribute(19, "OnOpenKlausurBuchenEditor", OnOpenKlausurBuchenEditor);
            builder.AddAttribute(20, "OnOpenPruefungBuchenEditor", OnOpenPruefungBuchenEditor);
            builder.AddAttribute(21, "OnShowErgebnis", OnShowErgebnis);
            builder.AddAttribute(22, "OnStartWebtest", OnStartWebtest);
            builder.AddAttribute(23, "OnUploadSubmitted", OnUploadSubmitted);
            builder.AddAttribute(24, "Praesentationen", Praesentationen);
            builder.AddAttribute(25, "Praxisphasen", Praxisphasen);
            builder.AddAttribute(26, "Projektarbeiten", Projektarbeiten);
            builder.AddAttribute(27, "Rolle", Rolle);
            builder.AddAttribute(28, "Settings", Settings);
            builder.AddAttribute(29, "TeilnehmerAttesteViewModel", TeilnehmerAttesteViewModel);
            builder.AddAttribute(30, "Uebungsklausuren", Uebungsklausuren);
            builder.AddAttribute(31, "Unterrichtsentwuerfe", Unterrichtsentwuerfe);
            builder.AddAttribute(32, "UploadSaveUrl", UploadSaveUrl);
            builder.AddAttribute(33, "Uploads", Uploads);
            builder.AddAttribute(34, "UsePruefungsAnmeldung", UsePruefungsAnmeldung);
            builder.AddAttribute(35, "Webpruefungen", Webpruefungen);
            builder.AddAttribute(36, "Webtests", Webtests);
            builder.AddAttribute(37, "Zertifikate", Zertifikate);
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs each time the parent supplies parameters. The body has no await and completes
        /// synchronously.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (TeilnehmerLeistungen != null)
            {
                // Rebuilds all 18 items so counts and visibility reflect the latest list.
                InitContentList();
                // InitContentList creates new item objects, so the expanded entry would otherwise
                // point at a discarded object. It is replaced by the new item with the same Id.
                // All Ids 0 to 17 are always present, so a match exists for any item that came
                // from this list.
                if (ExpandedItems.Any())
                {
                    var expandItem = ExpandedItems.First() as ContentTemplateItem;
                    ExpandedItems = new List<ContentTemplateItem>() { contentTemplateItems.FirstOrDefault(a => a.Id == expandItem.Id) };
                }
            }
        }

        /// <summary>
        /// Each entry reads its category property twice, once for Count and once for Visible, and
        /// is visible only when that list is non-empty. For example, 3 Klausuren and no
        /// Hausarbeiten give Id 0 a count of 3 and make it visible, while Id 2 stays hidden. The
        /// Ids double as display order.
        /// </summary>
        private void InitContentList()
        {
            contentTemplateItems =
            [
                 new ContentTemplateItem { Id = 0, Count = Klausuren.Count, Title = "Klausuren", IconCssClass = fontAwesome.Klausuren, Visible = Klausuren?.Any() ?? false },
                 new ContentTemplateItem { Id = 1, Count = MuendlichePruefungen.Count, Title = "mündliche Prüfungen", IconCssClass = fontAwesome.MuendlichePruefung, Visible = MuendlichePruefungen?.Any() ?? false },
                 new ContentTemplateItem { Id = 2, Count = Hausarbeiten.Count, Title = "Hausarbeiten", IconCssClass = fontAwesome.Hausarbeit, Visible = Hausarbeiten?.Any() ?? false },
                 new ContentTemplateItem { Id = 3, Count = Einsendearbeiten.Count, Title = "Einsendearbeiten", IconCssClass = fontAwesome.Einsendearbeit, Visible = Einsendearbeiten?.Any() ?? false },
                 new ContentTemplateItem { Id = 4, Count = Fallstudien.Count, Title = "Fallstudien", IconCssClass = fontAwesome.Fallstudie, Visible = Fallstudien?.Any() ?? false },
                 new ContentTemplateItem { Id = 5, Count = Projektarbeiten.Count, Title = "Projektarbeiten", IconCssClass = fontAwesome.Projektarbeit, Visible = Projektarbeiten?.Any() ?? false },
                 new ContentTemplateItem { Id = 6, Count = Webtests.Count, Title = "Tests", IconCssClass = fontAwesome.WebTest, Visible = Webtests?.Any() ?? false },
                 new ContentTemplateItem { Id = 7, Count = Webpruefungen.Count, Title = "Webtests", IconCssClass = fontAwesome.WebTest, Visible = Webpruefungen?.Any() ?? false },
                 new ContentTemplateItem { Id = 8, Count = Lehrprobe.Count, Title = "Lehrproben", IconCssClass = fontAwesome.Lehrprobe, Visible = Lehrprobe?.Any() ?? false },
                 new ContentTemplateItem { Id = 9, Count = Unterrichtsentwuerfe.Count, Title = "Unterrichtsentwuerfe", IconCssClass = fontAwesome.Unterrichtsentwurf, Visible = Unterrichtsentwuerfe?.Any() ?? false },
                 new ContentTemplateItem { Id = 10, Count = Praesentationen.Count, Title = "Präsentationen", IconCssClass = fontAwesome.Lehrprobe, Visible = Praesentationen?.Any() ?? false },
                 new ContentTemplateItem { Id = 11, Count = Lizenzen.Count, Title = "Lizenzen", IconCssClass = fontAwesome.Lizenz, Visible = Lizenzen?.Any() ?? false },
                 new ContentTemplateItem { Id = 12, Count = Zertifikate.Count, Title = "Zertifikate", IconCssClass = fontAwesome.Zertifikat, Visible = Zertifikate?.Any() ?? false },
                 new ContentTemplateItem { Id = 13, Count = Praxisphasen.Count, Title = "Praxisphasen", IconCssClass = fontAwesome.Praxisphasen, Visible = Praxisphasen?.Any() ?? false },
                 new ContentTemplateItem { Id = 14, Count = Abschlussarbeiten.Count, Title = "Abschlussarbeiten", IconCssClass = fontAwesome.Abschlussarbeit, Visible = Abschlussarbeiten?.Any() ?? false },
                 new ContentTemplateItem { Id = 15, Count = Ausbildungsnachweise.Count, Title = "Ausbildungsnachweise", IconCssClass = fontAwesome.Ausbildungsnachweise, Visible = Ausbildungsnachweise?.Any() ?? false },
                 new ContentTemplateItem { Id = 16, Count = Uebungsklausuren.Count, Title = "Übungsklausuren", IconCssClass = fontAwesome.Klausuren, Visible = Uebungsklausuren?.Any() ?? false },
                 new ContentTemplateItem { Id = 17, Title = "Rücktritt von Prüfungsleistungen", IconCssClass = fontAwesome.Abschlussarbeit, Visible = IsHochschule },
            ];
        }

        /// <summary>
        /// Supplies the icon CSS classes used in the item headers.
        /// </summary>
        [Inject]
        private FontAwesomeIconClasses fontAwesome { get; set; }

        /// <summary>
        /// Replaced as a whole by InitContentList. It starts empty, so a render before the first
        /// non-null list shows no tabs or panels.
        /// </summary>
        private List<ContentTemplateItem> contentTemplateItems { get; set; } = [];

        /// <summary>
        /// Holds the panel bar's expanded items as plain objects. OnParametersSetAsync expects a
        /// ContentTemplateItem as its first entry.
        /// </summary>
        public IEnumerable<object> ExpandedItems { get; set; } = [];
    }
}
