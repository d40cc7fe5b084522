/*
 * Shows a participant's events in a two-tab strip, with booked events in the first tab and events
 * open for booking in the second. The component holds no data of its own: it hands its lists,
 * settings and callbacks down to GebuchteTermine and BuchbareTermine, and forwards their events
 * back to the parent. ActiveTabIndex is kept in sync with the tab strip through
 * ActiveTabIndexChanged, and OnParametersSet may move it to the second tab before rendering. Tab
 * headers show each list's count and an icon from the injected FontAwesomeIconClasses.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer;

public class TeilnehmerTermineList : ComponentBase
{
    [Parameter]
    [EditorRequired]
    public List<TeilnehmerEvent> Termine { get; set; }
    [Parameter]
    [EditorRequired]
    public List<SeminarViewModel> BuchbareTermine { get; set; }

    [Parameter]
    [EditorRequired]
    public EventCallback<TeilnehmerEvent> OnTerminRowClicked { get; set; }

    [Parameter]
    [EditorRequired]
    public A1SettingsCollection Settings { get; set; } = new();

    [Parameter]
    public EventCallback<TeilnehmerEvent> OnVeranstaltungAnmelden { get; set; }

    [Parameter]
    public EventCallback<DateTime> OnDateValueChanged { get; set; }

    [Parameter]
    public string SeminarDetailsRoute { get; set; } = "termine";

    [Parameter]
    public bool ShowDatumFilter { get; set; } = true;

    [Parameter]
    public bool ShowToolbar { get; set; } = true;

    [Parameter]
    public EventCallback<TeilnehmerSeminarEinheitViewModel> OnLoadVeranstaltungsDozenten { get; set; }

    [Parameter]
    [EditorRequired]
    public EventCallback<List<TeilnehmerEvent>> OnIcalExportClicked { get; set; }

    /// <summary>
    /// Zero selects booked events and one selects bookable ones. The tab strip updates it when the
    /// user switches tabs, and as a public property it can be read or set through a component
    /// reference.
    /// </summary>
    public int ActiveTabIndex { get; set; }
    /// <summary>
    /// Filled by the reference capture in the first tab once that tab has rendered, and null before
    /// then.
    /// </summary>
    private GebuchteTermine? gebuchteTermine { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikTabStrip>(0);
        builder.AddComponentParameter(1, "PersistTabContent", true);
        builder.AddComponentParameter(2, "ActiveTabIndex", ActiveTabIndex);
        // Without storing the new index, the next render would pass the old ActiveTabIndex back
        // and snap the strip to the previous tab.
        builder.AddComponentParameter(3, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, index => { ActiveTabIndex = index; }));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(tabs =>
        {
            tabs.OpenComponent<TabStripTab>(5);
            tabs.AddAttribute(6, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.OpenComponent<TabStripHeaderTemplate>(7);
                header.AddComponentParameter(8, "Title", "Veranstaltungstermine");
                // ?.Count passes null instead of throwing when the list is not set.
                header.AddComponentParameter(9, "Anzahl", Termine?.Count);
                header.AddComponentParameter(10, "IconCssClass", fontawesome.VeranstaltungenGebucht);
                header.CloseComponent();
            }));
            tabs.AddAttribute(11, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<GebuchteTermine>(12);
                content.AddComponentParameter(13, "Termine", Termine);
                content.AddComponentParameter(14, "ShowDatumFilter", ShowDatumFilter);
                // The booked tab never shows a search box, whatever the parent sets.
                content.AddComponentParameter(15, "ShowSearch", false);
                // Row clicks go through TerminRowClicked, which awaits the parent's callback.
                content.AddComponentParameter(16, "OnTerminRowClicked", EventCallback.Factory.Create<TeilnehmerEvent>(this, TerminRowClicked));
                content.AddComponentParameter(17, "Settings", Settings);
                content.AddComponentParameter(18, "OnIcalExportClicked", EventCallback.Factory.Create<List<TeilnehmerEvent>>(this, OnIcalExportClicked));
                content.AddComponentParameter(20, "OnDateValueChanged", OnDateValueChanged);
                content.AddComponentReferenceCapture(19, component => { gebuchteTermine = (GebuchteTermine)component; });
                content.CloseComponent();
            }));
            tabs.CloseComponent();
            tabs.AddMarkupContent(20, "\r\n    ");
            tabs.OpenComponent<TabStripTab>(21);
            tabs.AddAttribute(22, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.OpenComponent<TabStripHeaderTemplate>(23);
                header.AddComponentParameter(24, "Title", "Buchbare Termine");
                header.AddComponentParameter(25, "Anzahl", this.BuchbareTermine?.Count);
                header.AddComponentParameter(26, "IconCssClass", fontawesome.BuchbareTermine);
                header.CloseComponent();
            }));
            tabs.AddAttribute(27, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<BuchbareTermine>(28);
                content.AddComponentParameter(29, "BuchbareSeminare", this.BuchbareTermine);
                content.AddComponentParameter(30, "HasToolBar", ShowToolbar);
                content.AddComponentParameter(31, "Settings", Settings);
                content.AddComponentParameter(32, "OnLoadVeranstaltungsDozenten", EventCallback.Factory.Create<TeilnehmerSeminarEinheitViewModel>(this, OnLoadVeranstaltungsDozenten));
                content.AddComponentParameter(33, "OnVeranstaltungAnmelden", EventCallback.Factory.Create<TeilnehmerEvent>(this, OnVeranstaltungAnmelden));
                content.CloseComponent();
            }));
            tabs.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Logik: Wenn keine gebuchten Termine vorhanden sind, aber buchbare Termine vorhanden sind, dann wird der Tab mit den buchbaren Terminen geöffnet.
    /// </summary>
    protected override void OnParametersSet()
    {
        // Runs on every parameter update, including each parent re-render. Whenever both lists are
        // set, booked is empty and bookable is not, the index is forced to 1, even after the user
        // picked the first tab. It never sets the index back to 0. Example: empty Termine and
        // three BuchbareTermine give index 1, while two Termine leave the current index unchanged.
        // A null list skips the check.
        if (Termine != null && BuchbareTermine != null)
        {
            if ((!Termine.Any()) && BuchbareTermine.Any())
            {
                ActiveTabIndex = 1;
            }
        }
    }

    /// <summary>
    /// Awaits the parent's OnTerminRowClicked; if the parent set no callback, InvokeAsync completes
    /// without doing anything.
    /// </summary>
    private async Task TerminRowClicked(TeilnehmerEvent termin)
    {
        await OnTerminRowClicked.InvokeAsync(termin);
    }

    /// <summary>
    /// Supplies the icon classes for both tab headers.
    /// </summary>
    [Inject]
    FontAwesomeIconClasses fontawesome { get; set; }
}
