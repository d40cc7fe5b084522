/*
 * Renders one module as a Telerik tab strip with five tabs: Lehreinheiten, Online-Vorlesungen,
 * Webbased-Training, Webcasts and Arbeitsunterlagen. Each tab's list is built on demand from
 * ModulItem, by filtering ModulDokumente on DokumentenTyp or StudiumLehreinheiten on LehrformId. A
 * tab is visible only when its list is non-empty, and its header shows the count.
 * OnInitializedAsync runs before the first render; it picks the starting tab and may change the
 * Arbeitsunterlagen title by role. The parent's callbacks are forwarded to the list components, so
 * clicks inside a tab reach the parent.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.Models.Core.Settings;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul
{
    /// <summary>
    /// Keeps only the selected tab index between renders; no list is cached, and each list property
    /// reruns its query on every read.
    /// </summary>
    public class Modul : ComponentBase
    {
        [Parameter, EditorRequired]
        public ModulViewModel ModulItem { get; set; }

        [Parameter, EditorRequired]
        public CampusRolle Rolle { get; set; }

        [Parameter, EditorRequired]
        public A1SettingsCollection Settings { get; set; }

        [Parameter, EditorRequired]
        public string DefaultPosterPath { get; set; }

        [Parameter, EditorRequired]
        public string BaseUrl { get; set; }

        [Parameter]
        public EventCallback<StudiumLhModulViewModel> GetDokumentDetails { get; set; }

        [Parameter]
        public EventCallback<StudiumLhModulViewModel> OnStudienmaterialClicked { get; set; }

        [Parameter]
        public EventCallback<ModulDokumenteViewModel> GetMaterialDokumentDetails { get; set; }

        [Parameter]
        public EventCallback<GridRowClickEventArgs> OpenTermin { get; set; }

        [Parameter]
        public bool IsSmall { get; set; }

        [Inject]
        private FontAwesomeIconClasses fontawesome { get; set; }

        /// <summary>
        /// Index into the declaration order of the tabs in BuildTabs, from 0 for Lehreinheiten to 4
        /// for Arbeitsunterlagen; it is set in OnInitializedAsync and afterwards only by the change
        /// callback below.
        /// </summary>
        private int activeTabIndex { get; set; }
        private TelerikTabStrip tabstrip { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikTabStrip>(0);
            builder.AddComponentParameter(1, "PersistTabContent", true);
            // Hand-made two-way binding: the strip receives the stored index and reports changes
            // through the callback, which writes them back. Because the callback is created with
            // this as receiver, a change re-renders this component, and the next render passes the
            // new index instead of the initial one.
            builder.AddComponentParameter(2, "ActiveTabIndex", activeTabIndex);
            builder.AddComponentParameter(3, "ActiveTabIndexChanged",
                EventCallback.Factory.Create<int>(this, index => activeTabIndex = index));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildTabs);
            builder.AddComponentReferenceCapture(5, component => tabstrip = (TelerikTabStrip)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits the tabs in a fixed order, each in its own block of sequence numbers (0, 10, 20,
        /// 30, 40). Empty tabs are hidden rather than left out, so the declaration order that
        /// activeTabIndex follows stays the same.
        /// </summary>
        private void BuildTabs(RenderTreeBuilder builder)
        {
            // Lehreinheiten
            builder.OpenComponent<TabStripTab>(0);
            // Lehreinheiten is read three times for this tab, and each read builds a new list from
            // ModulItem.
            builder.AddComponentParameter(1, "Visible", Lehreinheiten.Any());
            builder.AddAttribute(2, "HeaderTemplate",
                TabHeader($"Lehreinheiten [{Lehreinheiten.Count}]", fontawesome.Lehreinheiten));
            builder.AddAttribute(3, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<LehreinheitListe>(0);
                content.AddComponentParameter(1, "ModulLehreinheiten", Lehreinheiten);
                // The parent's callback is rewrapped with this component as receiver and handed
                // down, so events raised in the list reach the parent.
                content.AddComponentParameter(2, "GetDokumentDetails",
                    EventCallback.Factory.Create<StudiumLhModulViewModel>(this, GetDokumentDetails));
                content.AddComponentParameter(3, "UseSearchBox", false);
                content.AddComponentParameter(4, "CampusRolle", Rolle);
                content.AddComponentParameter(5, "Settings", Settings);
                content.AddComponentParameter(6, "OnStudienmaterialClicked",
                    EventCallback.Factory.Create<StudiumLhModulViewModel>(this, OnStudienmaterialClicked));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            // Online-Vorlesungen
            builder.OpenComponent<TabStripTab>(10);
            builder.AddComponentParameter(11, "Visible", OnlineVorlesungen.Any());
            builder.AddAttribute(12, "HeaderTemplate",
                TabHeader($"Online-Vorlesungen [{OnlineVorlesungen.Count}]", fontawesome.Videos));
            builder.AddAttribute(13, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<VideoList>(0);
                content.AddComponentParameter(1, "BaseUrl", BaseUrl);
                content.AddComponentParameter(2, "OnlineVorlesungen", OnlineVorlesungen);
                content.AddComponentParameter(3, "Rolle", Rolle);
                content.AddComponentParameter(4, "Settings", Settings);
                content.AddComponentParameter(5, "TrackingEnabled", false);
                content.AddComponentParameter(6, "DefaultPosterPath", DefaultPosterPath);
                content.CloseComponent();
            }));
            builder.CloseComponent();

            // Webbased-Training
            builder.OpenComponent<TabStripTab>(20);
            builder.AddComponentParameter(21, "Visible", WebbasedTraining.Any());
            builder.AddAttribute(22, "HeaderTemplate",
                TabHeader($"Webbased-Training [{WebbasedTraining.Count}]", fontawesome.WebBasedTraining));
            // The three document tabs share MaterialContent; only Arbeitsunterlagen passes true
            // for calculateInfosForDownload.
            builder.AddAttribute(23, "Content", MaterialContent(WebbasedTraining, false));
            builder.CloseComponent();

            // Webcasts
            builder.OpenComponent<TabStripTab>(30);
            builder.AddComponentParameter(31, "Visible", Webcast.Any());
            builder.AddAttribute(32, "HeaderTemplate",
                TabHeader($"Webcasts [{Webcast.Count}]", fontawesome.WebCast));
            builder.AddAttribute(33, "Content", MaterialContent(Webcast, false));
            builder.CloseComponent();

            // Arbeitsunterlagen
            builder.OpenComponent<TabStripTab>(40);
            // Title is left empty, and this tab's header text comes from the HeaderTemplate below,
            // for example "Arbeitsmaterialien [3]" for three documents.
            builder.AddComponentParameter(41, "Title", "");
            builder.AddComponentParameter(42, "Visible", Arbeitsunterlagen.Any());
            builder.AddAttribute(43, "HeaderTemplate",
                TabHeader($"{TabArbeitsmaterialienTitle} [{Arbeitsunterlagen.Count}]", fontawesome.Arbeitsunterlagen));
            builder.AddAttribute(44, "Content", MaterialContent(Arbeitsunterlagen, true));
            builder.CloseComponent();
        }

        /// <summary>
        /// The title already contains the count, for example "Webcasts [2]" for two Webcast
        /// entries; the method is static because it uses only its arguments.
        /// </summary>
        private static RenderFragment TabHeader(string title, string iconCssClass) => header =>
        {
            header.OpenComponent<TabStripHeaderTemplate>(0);
            header.AddComponentParameter(1, "Title", title);
            header.AddComponentParameter(2, "IconCssClass", iconCssClass);
            header.CloseComponent();
        };

        /// <summary>
        /// The list and the flag are captured by the closure when BuildTabs runs, and the search
        /// box is turned off, as for Lehreinheiten.
        /// </summary>
        private RenderFragment MaterialContent(List<ModulDokumenteViewModel> material, bool calculateInfosForDownload) => content =>
        {
            content.OpenComponent<MaterialListe>(0);
            content.AddComponentParameter(1, "ModulMaterial", material);
            content.AddComponentParameter(2, "UseSearchBox", false);
            content.AddComponentParameter(3, "CalculateInfosForDownload", calculateInfosForDownload);
            content.AddComponentParameter(4, "GetDokumentDetails",
                EventCallback.Factory.Create<ModulDokumenteViewModel>(this, GetMaterialDokumentDetails));
            content.CloseComponent();
        };

        /// <summary>
        /// Runs once before the first render, so the title and the starting tab are set when
        /// BuildTabs first reads them; it has no await and completes synchronously. The starting
        /// tab is the first non-empty list in tab order: with no Lehreinheiten but two online
        /// lectures the result is 1, and with all five lists empty it falls back to 0.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Only the Testphase role changes the Arbeitsunterlagen header; every other role keeps
            // the default title.
            if (Rolle == CampusRolle.Testphase)
            {
                TabArbeitsmaterialienTitle = "Aktuelle Informationen zu Ihrem Modul";
            }

            // Aktiven Tab setzen
            if (Lehreinheiten.Any())
                activeTabIndex = 0;
            else if (OnlineVorlesungen.Any())
                activeTabIndex = 1;
            else if (WebbasedTraining.Any())
                activeTabIndex = 2;
            else if (Webcast.Any())
                activeTabIndex = 3;
            else if (Arbeitsunterlagen.Any())
                activeTabIndex = 4;
            else
                activeTabIndex = 0;
        }

        /// <summary>
        /// Only this list is sorted, by Titel; the other document lists keep ModulDokumente order.
        /// A null ModulItem gives an empty list through ?? [], which hides the tab and shows a
        /// count of zero.
        /// </summary>
        public List<ModulDokumenteViewModel> OnlineVorlesungen =>
            ModulItem?.ModulDokumente
                .Where(md => md.DokumentenTyp == 10)
                .OrderBy(ov => ov.Titel)
                .ToList()
            ?? [];

        /// <summary>
        /// Documents are matched only by DokumentenTyp, so a document whose type is none of 10, 7,
        /// 11 or 19 appears in no tab.
        /// </summary>
        public List<ModulDokumenteViewModel> Arbeitsunterlagen =>
            ModulItem?.ModulDokumente
                .Where(md => md.DokumentenTyp == 7)
                .ToList()
            ?? [];

        public List<ModulDokumenteViewModel> WebbasedTraining =>
            ModulItem?.ModulDokumente
                .Where(md => md.DokumentenTyp == 11)
                .ToList()
            ?? [];

        public List<ModulDokumenteViewModel> Webcast =>
            ModulItem?.ModulDokumente
                .Where(md => md.DokumentenTyp == 19)
                .ToList()
            ?? [];

        /// <summary>
        /// Lehreinheiten come from StudiumLehreinheiten rather than ModulDokumente and are kept
        /// only when LehrformId equals "l". The == comparison is ordinal, so the case must match.
        /// </summary>
        public List<StudiumLhModulViewModel> Lehreinheiten =>
            ModulItem?.StudiumLehreinheiten
                .Where(md => md.LehrformId == "l")
                .ToList()
            ?? [];

        /// <summary>
        /// Reassigned only in OnInitializedAsync; the header reads it each time the tabs are built.
        /// </summary>
        public string TabArbeitsmaterialienTitle { get; set; } = "Arbeitsmaterialien";
    }
}
