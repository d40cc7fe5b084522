/*
 * Shows one participant module's sections, either as an accordion-style panel bar on small screens
 * or as a tab strip otherwise. Three Telerik media queries at the top of the render tree set
 * breakpoint flags. The render pass reads isSmallDown to pick the layout, and both layouts draw
 * each section body through AddModulContent. That method passes the module data, settings and
 * every parent callback down to TeilnehmerModulContent. OnParametersSetAsync rebuilds the section
 * list from TeilnehmerModulItem each time parameters arrive, and it maps the panel bar's expanded
 * entry onto the new list so the open section stays open.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Teilnehmer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Modul;
/// <summary>
/// Builds its markup by hand in BuildRenderTree instead of a Razor template, so the sequence
/// numbers inside each builder and each nested fragment must stay fixed for Blazor's diffing to
/// match frames between renders.
/// </summary>
public class TeilnehmerModul : ComponentBase
{
    [Parameter, EditorRequired]
    public A1SettingsCollection Settings { get; set; } = default!;

    [Parameter, EditorRequired]
    public TeilnehmerModulDetailsViewModel? TeilnehmerModulItem { get; set; } = default!;

    [Parameter]
    public TeilnehmerLeistungParameterViewModel TeilnehmerLeistungParameter { get; set; } = new TeilnehmerLeistungParameterViewModel();

    [Parameter, EditorRequired]
    public string DefaultPosterPath { get; set; } = default!;

    [Parameter, EditorRequired]
    public CampusRolle Rolle { get; set; } = default!;

    [Parameter, EditorRequired]
    public bool TrackingEnabled { get; set; } = default!;

    [Parameter]
    public EventCallback<ModulDokumenteViewModel> DokumentPositionChanged { get; set; } = default!;

    [Parameter]
    public EventCallback<TeilnehmerEvent> OnTerminRowClicked { get; set; } = default!;

    [Parameter]
    public EventCallback<StudiumLhModulViewModel> GetDokumentDetails { get; set; } = default!;

    [Parameter]
    public EventCallback<ModulDokumenteViewModel> GetMaterialDokumentDetails { get; set; } = default!;

    [Parameter]
    public EventCallback<GridRowClickEventArgs> OpenTermin { get; set; } = default!;

    [Parameter]
    public EventCallback OnModulAbmelden { get; set; } = default!;

    [Parameter]
    public EventCallback<TeilnehmerSeminarEinheitViewModel> OnLoadVeranstaltungsDozenten { get; set; } = default!;

    [Parameter]
    public EventCallback<TeilnehmerEvent> OnVeranstaltungAnmelden { get; set; } = default!;

    [Parameter]
    public EventCallback<List<TeilnehmerEvent>> OnIcalExportClicked { get; set; } = default!;

    [Parameter]
    public EventCallback<StudiumLhModulViewModel> ShowRatingControl { get; set; } = default!;

    [Parameter]
    public EventCallback<StudiumLhModulViewModel> OnStudienmaterialClicked { get; set; } = default!;

    [Parameter]
    public EventCallback<ModulDokumenteViewModel> OnModulDokumentClicked { get; set; } = default!;

    [Parameter]
    public bool IsHochschule { get; set; } = default!;

    /// <summary>
    /// Written only by the SmallDown media query's OnChange callback. It stays false until that
    /// query reports a match, so until then the tab strip layout is the one that renders.
    /// </summary>
    private bool isSmallDown = false;

    private bool isMediumUp = false;

    private bool isLargeUp = false;

    private TeilnehmerTermineList teilnehmerTermineList = new TeilnehmerTermineList();

    /// <summary>
    /// Two-way bound to the tab strip. It is a position among the visible tabs as ordered by Id,
    /// not an item Id, so it can point at a different section when visibility changes.
    /// </summary>
    public int ActiveTabIndex { get; set; }

    /// <summary>
    /// Starts empty and is refilled only when TeilnehmerModulItem is non-null. While it is empty,
    /// both layouts render no sections.
    /// </summary>
    private List<ContentTemplateItem> contentTemplateItems { get; set; } = new List<ContentTemplateItem>();

    /// <summary>
    /// Holds the panel bar's currently open entry. With single expand mode it has at most one
    /// element, and it must hold ContentTemplateItem instances, because OnParametersSetAsync casts
    /// its first element to that type.
    /// </summary>
    public IEnumerable<object> ExpandedItems { get; set; } = new List<object>();

    [Inject]
    FontAwesomeIconClasses fontawesome { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The media queries are emitted on every render, before the layout branch, so the flags
        // keep tracking window size whichever layout is showing.
        builder.OpenComponent<TelerikMediaQuery>(0);
        builder.AddComponentParameter(1, "Media", WindowBreakPoints.SmallDown);
        builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<bool>(this, matches => { isSmallDown = matches; }));
        builder.CloseComponent();

        builder.OpenComponent<TelerikMediaQuery>(3);
        builder.AddComponentParameter(4, "Media", WindowBreakPoints.MediumUp);
        builder.AddComponentParameter(5, "OnChange", EventCallback.Factory.Create<bool>(this, matches => { isMediumUp = matches; }));
        builder.CloseComponent();

        builder.OpenComponent<TelerikMediaQuery>(6);
        builder.AddComponentParameter(7, "Media", WindowBreakPoints.LargeUp);
        builder.AddComponentParameter(8, "OnChange", EventCallback.Factory.Create<bool>(this, matches => { isLargeUp = matches; }));
        builder.CloseComponent();

        // The small-screen branch returns early, so the tab strip below is never built in the same
        // render.
        if (isSmallDown)
        {
            // Only visible items are shown, ordered by Id, so Id sets the display order. For
            // example, "Allgemeines" has Id 0 and comes first whenever it is visible.
            var panelItems = contentTemplateItems.Where(c => c.Visible).OrderBy(k => k.Id).ToList();

            builder.OpenComponent<TelerikPanelBar>(9);
            builder.AddComponentParameter(10, "Data", panelItems);
            builder.AddComponentParameter(11, "ExpandMode", PanelBarExpandMode.Single);
            builder.AddComponentParameter(12, "ExpandedItems", ExpandedItems);
            // Keeps the panel bar's expansion state in this component so it survives re-renders
            // and the list rebuild in OnParametersSetAsync.
            builder.AddComponentParameter(13, "ExpandedItemsChanged", EventCallback.Factory.Create<IEnumerable<object>>(this, value => { ExpandedItems = value; }));
            builder.AddAttribute(14, "PanelBarBindings", (RenderFragment)(bindings =>
            {
                bindings.OpenComponent<PanelBarBinding>(0);
                // The panel bar passes each data item as an object. The type test skips anything
                // that is not a ContentTemplateItem, which then renders an empty header.
                bindings.AddAttribute(1, "HeaderTemplate", (RenderFragment<object>)(context => header =>
                {
                    if (context is ContentTemplateItem item)
                    {
                        header.OpenComponent<PanelBarHeaderTemplate>(0);
                        header.AddComponentParameter(1, "Title", item.Title);
                        header.AddComponentParameter(2, "IconCssClass", item.IconCssClass);
                        header.AddComponentParameter(3, "Anzahl", item.Count);
                        header.CloseComponent();
                    }
                }));
                // Same type guard as the header, then the body is delegated to the shared content
                // builder used by the tab layout.
                bindings.AddAttribute(2, "ContentTemplate", (RenderFragment<object>)(context => content =>
                {
                    if (context is ContentTemplateItem item)
                    {
                        AddModulContent(content, item);
                    }
                }));
                bindings.CloseComponent();
            }));
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<TelerikTabStrip>(15);
        // Keeps each tab's content in place when the user switches tabs, rather than rebuilding it
        // on activation.
        builder.AddComponentParameter(16, "PersistTabContent", true);
        builder.AddComponentParameter(17, "ActiveTabIndex", ActiveTabIndex);
        builder.AddComponentParameter(18, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, value => { ActiveTabIndex = value; }));
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(tabs =>
        {
            foreach (var item in contentTemplateItems.Where(t => t.Visible).OrderBy(f => f.Id))
            {
                tabs.OpenComponent<TabStripTab>(0);
                tabs.AddComponentParameter(1, "Title", item.Title);
                // This is always true here, because the loop already filters to visible items.
                tabs.AddComponentParameter(2, "Visible", item.Visible);
                tabs.AddAttribute(3, "HeaderTemplate", (RenderFragment)(header =>
                {
                    header.OpenComponent<TabStripHeaderTemplate>(0);
                    header.AddComponentParameter(1, "Title", item.Title);
                    header.AddComponentParameter(2, "IconCssClass", item.IconCssClass);
                    header.AddComponentParameter(3, "Anzahl", item.Count);
                    header.CloseComponent();
                }));
                // The tab body uses the same AddModulContent as the panel bar, so both layouts
                // show identical section content.
                tabs.AddAttribute(4, "Content", (RenderFragment)(content => AddModulContent(content, item)));
                // Keys each tab by item Id so the diff matches tabs by section when some appear or
                // vanish, rather than by position.
                tabs.SetKey(item.Id);
                tabs.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one section by passing the item, the module data, layout flags and settings to
    /// TeilnehmerModulContent. The child decides what to show for the item. Each parent
    /// EventCallback is handed to the child through EventCallback.Factory.Create, so child events
    /// reach the handlers that this component's parent supplied.
    /// </summary>
    private void AddModulContent(RenderTreeBuilder builder, ContentTemplateItem item)
    {
        builder.OpenComponent<TeilnehmerModulContent>(0);
        builder.AddComponentParameter(1, "contentTemplateItem", item);
        builder.AddComponentParameter(2, "DefaultPosterPath", DefaultPosterPath);
        builder.AddComponentParameter(3, "DokumentPositionChanged", EventCallback.Factory.Create<ModulDokumenteViewModel>(this, DokumentPositionChanged));
        builder.AddComponentParameter(4, "GetDokumentDetails", EventCallback.Factory.Create<StudiumLhModulViewModel>(this, GetDokumentDetails));
        builder.AddComponentParameter(5, "GetMaterialDokumentDetails", EventCallback.Factory.Create<ModulDokumenteViewModel>(this, GetMaterialDokumentDetails));
        builder.AddComponentParameter(6, "IsHochschule", IsHochschule);
        // Tells the child which layout it is inside, using the breakpoint flag as it stood at this
        // render.
        builder.AddComponentParameter(7, "isSmallDown", isSmallDown);
        builder.AddComponentParameter(8, "Rolle", Rolle);
        builder.AddComponentParameter(9, "Settings", Settings);
        builder.AddComponentParameter(10, "TeilnehmerModulItem", TeilnehmerModulItem);
        builder.AddComponentParameter(11, "TerminRowClicked", EventCallback.Factory.Create<TeilnehmerEvent>(this, OnTerminRowClicked));
        builder.AddComponentParameter(12, "ModulAbmeldenClick", EventCallback.Factory.Create(this, OnModulAbmelden));
        builder.AddComponentParameter(13, "ShowRatingControl", EventCallback.Factory.Create<StudiumLhModulViewModel>(this, ShowRatingControl));
        builder.AddComponentParameter(14, "TeilnehmerLeistungParameter", TeilnehmerLeistungParameter);
        builder.AddComponentParameter(15, "TrackingEnabled", TrackingEnabled);
        builder.AddComponentParameter(16, "OnLoadVeranstaltungsDozenten", EventCallback.Factory.Create<TeilnehmerSeminarEinheitViewModel>(this, OnLoadVeranstaltungsDozenten));
        builder.AddComponentParameter(17, "OnVeranstaltungAnmelden", EventCallback.Factory.Create<TeilnehmerEvent>(this, OnVeranstaltungAnmelden));
        builder.AddComponentParameter(18, "OnIcalExportClicked", EventCallback.Factory.Create<List<TeilnehmerEvent>>(this, OnIcalExportClicked));
        builder.AddComponentParameter(19, "OnModulDokumentClicked", EventCallback.Factory.Create<ModulDokumenteViewModel>(this, OnModulDokumentClicked));
        builder.AddComponentParameter(20, "OnStudienmaterialClicked", EventCallback.Factory.Create<StudiumLhModulViewModel>(this, OnStudienmaterialClicked));
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs after every parameter update from the parent. It contains no await, so it finishes
    /// synchronously. A null TeilnehmerModulItem leaves the previous section list and expansion
    /// state untouched.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        {
            if (TeilnehmerModulItem != null)
            {
                // Each section is visible only when its collection has entries. "Allgemeines"
                // needs a non-empty Beschreibung and IsHochschule together. "Veranstaltungen" sums
                // the current and bookable event counts; for example, 2 plus 3 shows 5. The
                // Arbeitsunterlagen title depends on IsHochschule. Ids 10 to 13 are always hidden.
                // "Abmelden" shows only for ModulTypId 2 when the start date is after today.
                this.contentTemplateItems = new List<ContentTemplateItem>
                {
                    new ContentTemplateItem { Id = 0, Title = "Allgemeines", IconCssClass = this.fontawesome.Information, Visible = !String.IsNullOrEmpty(this.TeilnehmerModulItem?.Beschreibung) & this.IsHochschule },
                    new ContentTemplateItem { Id = (int)CampusMenuTemplate.ModulLehreinheiten, Count = this.TeilnehmerModulItem?.Lehreinheiten.Count, Title = "Studienhefte", IconCssClass = this.fontawesome.Lehreinheiten, Visible = this.TeilnehmerModulItem?.Lehreinheiten.Any() == true },
                    new ContentTemplateItem { Id = (int)CampusMenuTemplate.ModulPodcasts, Count = this.TeilnehmerModulItem?.Podcasts.Count, Title = "Podcasts", IconCssClass = this.fontawesome.Podcast, Visible = this.TeilnehmerModulItem?.Podcasts.Any() == true },
                    new ContentTemplateItem { Id = (int)CampusMenuTemplate.ModulOnlinevorlesungen, Count = this.TeilnehmerModulItem?.OnlineVorlesungen.Count, Title = "Online-Vorlesungen", IconCssClass = this.fontawesome.Videos, Visible = this.TeilnehmerModulItem?.OnlineVorlesungen.Any() == true },
                    new ContentTemplateItem { Id = (int)CampusMenuTemplate.ModulWebbasedTraining, Count = this.TeilnehmerModulItem?.WebbasedTraining.Count, Title = "Webbased-Training", IconCssClass = this.fontawesome.WebBasedTraining, Visible = this.TeilnehmerModulItem?.WebbasedTraining.Any() == true },
                    new ContentTemplateItem { Id = (int)CampusMenuTemplate.ModulWebcast, Count = this.TeilnehmerModulItem?.Webcast.Count, Title = "Webcast", IconCssClass = this.fontawesome.WebCast, Visible = this.TeilnehmerModulItem?.Webcast.Any() == true },
                    new ContentTemplateItem { Id = (int)CampusMenuTemplate.ModulTerminErgebnisse, Count = this.TeilnehmerModulItem?.ModulVeranstaltungen.Count + this.TeilnehmerModulItem?.ModulVeranstaltungenBuchbar.Count, Title = "Veranstaltungen", IconCssClass = this.fontawesome.Veranstaltungen, Visible = this.TeilnehmerModulItem?.HasVeranstaltungen ?? false },
                    new ContentTemplateItem { Id = (int)CampusMenuTemplate.ModulUntarlagenSonstige, Count = this.TeilnehmerModulItem?.Arbeitsunterlagen.Count, Title = this.IsHochschule ? "Aktuelle Informationen" : "Arbeitsmaterialien" , IconCssClass = this.fontawesome.Arbeitsunterlagen, Visible = this.TeilnehmerModulItem?.Arbeitsunterlagen.Any() == true },
                    new ContentTemplateItem { Id = (int)CampusMenuTemplate.ModulLeistungen, Count = this.TeilnehmerModulItem?.StudiumLeistungen.Count, Title = "Prüfungsleistungen", IconCssClass = this.fontawesome.Pruefungsleistungen, Visible = this.TeilnehmerModulItem?.StudiumLeistungen?.Any() == true },
                    new ContentTemplateItem { Id = (int)CampusMenuTemplate.ModulDozenten, Count = this.TeilnehmerModulItem?.ModulDozenten.Count, Title = "Dozierende", IconCssClass = this.fontawesome.Dozent, Visible = this.TeilnehmerModulItem?.ModulDozenten?.Any() == true },
                    new ContentTemplateItem { Id = 10, Count = 0, Title = "Praxisberichte", IconCssClass = this.fontawesome.Praxisberichte, Visible = false },
                    new ContentTemplateItem { Id = 11, Count = 0, Title = "Modulevaluation", IconCssClass = this.fontawesome.Module, Visible = false },
                    new ContentTemplateItem { Id = 12, Count = 0, Title = "Praxisberichte", IconCssClass = this.fontawesome.Praxisberichte, Visible = false },
                    new ContentTemplateItem { Id = 13, Count = 0, Title = "Abschlussprüfung", IconCssClass = this.fontawesome.Module, Visible = false },
                    new ContentTemplateItem { Id = 14, Count = null, Title = "Abmelden", IconCssClass = this.fontawesome.AnAbmeldung, Visible = this.TeilnehmerModulItem?.ModulTypId == 2 && this.TeilnehmerModulItem?.ModulStartDatum > DateTime.Today }
                };

                // The list was just rebuilt with new instances, so the old expanded reference
                // would no longer match any panel item. The open entry is therefore swapped for
                // the new item with the same Id. If no item has that Id, FirstOrDefault yields
                // null and the list holds a single null entry.
                if (this.ExpandedItems.Any())
                {
                    var expandItem = this.ExpandedItems.First() as ContentTemplateItem;
                    this.ExpandedItems = new List<ContentTemplateItem> { this.contentTemplateItems.FirstOrDefault(a => a.Id == expandItem!.Id)! };
                }
            }
        }
    }

    /// <summary>
    /// Relays a clicked event row to the parent's OnTerminRowClicked callback and awaits it, so the
    /// parent's handler completes before this task does.
    /// </summary>
    private async Task TerminRowClicked(TeilnehmerEvent termin)
    {
        await this.OnTerminRowClicked.InvokeAsync(termin);
    }
}
