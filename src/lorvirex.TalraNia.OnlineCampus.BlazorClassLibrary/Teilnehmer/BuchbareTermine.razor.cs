/*
 * Renders a two-level booking grid. The outer Telerik grid lists seminars; clicking a row expands
 * or collapses its detail row. The detail row holds a nested grid of the seminar's units whose
 * AblaufDatum lies after today. Clicking a unit stores it as SelectedSeminarEinheit, opens a modal
 * window hosting the Buchen component and asks the parent to load its Dozenten. A booking made in
 * Buchen flows through OnAnmelden to the parent and then closes the window. Three media-query
 * flags, refreshed on every breakpoint change, drive column visibility, widths, the tooltip
 * trigger and the window state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer;

/// <summary>
/// The whole UI is built by hand in BuildRenderTree rather than from Razor markup, so every
/// sequence number below is a fixed literal that Blazor's diffing relies on.
/// </summary>
public class BuchbareTermine : ComponentBase
{
    #region Parameters 

    /// <summary>
    /// Ereignis beim Anmelden zur Veranstaltung
    /// </summary>
    [Parameter]
    public EventCallback<TeilnehmerEvent> OnVeranstaltungAnmelden { get; set; }

    /// <summary>
    /// Ereignis beim Abmelden von der Veranstaltung
    /// </summary>
    [Parameter]
    public EventCallback<TeilnehmerEvent> OnVeranstaltungAbmelden { get; set; }

    /// <summary>
    /// Ereignis zum Laden der Dozenten der gewählten Seminareinheit
    /// </summary>
    [Parameter]
    public EventCallback<TeilnehmerSeminarEinheitViewModel> OnLoadVeranstaltungsDozenten { get; set; }


    #endregion Parameters

    #region Methods
    /// <summary>
    /// Called by Buchen through a plain Func, not an EventCallback, so Blazor does not re-render
    /// this component on its own; hence the explicit StateHasChanged.
    /// </summary>
    private async Task OnAnmelden(TeilnehmerEvent tnEvent)
    {
        // The parent's handler is awaited before the window is hidden, so the window stays open
        // while the booking is processed.
        await OnVeranstaltungAnmelden.InvokeAsync(tnEvent);
        showBuchungsWindow = false;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Expands or collapses the clicked seminar's detail row through the grid state.
    /// </summary>
    async Task OnRowClickHandler(GridRowClickEventArgs args)
    {
        if (args.Item is SeminarViewModel currItem)
        {
            // Grid is null until the reference capture in BuildRenderTree has run; the null check
            // then skips the toggle.
            var state = Grid?.GetState();
            if (state != null)
            {
                // The expanded check matches on SeminarId; removal and addition pass the clicked
                // item itself.
                if (state.ExpandedItems.Any(x => x.SeminarId == currItem.SeminarId))
                {
                    state.ExpandedItems.Remove(currItem);
                }
                else
                {
                    state.ExpandedItems.Add(currItem);
                }
                // Writing the modified state back is what actually changes the expansion shown.
                await Grid?.SetStateAsync(state);
            }
        }
    }

    /// <summary>
    /// Handles clicks in the nested unit grid; rows of any other type are ignored.
    /// </summary>
    private async Task OnDetailRowClickHandler(GridRowClickEventArgs args)
    {
        if (args.Item is TeilnehmerSeminarEinheitViewModel selectedSE)
        {
            // The flag and the selection are set before the parent is awaited, so any render
            // triggered by the parent's handler already shows the window for this unit.
            showBuchungsWindow = true;

            this.SelectedSeminarEinheit = selectedSE;

            await OnLoadVeranstaltungsDozenten.InvokeAsync(selectedSE);

            // Re-renders once the parent's Dozenten loading has finished.
            await InvokeAsync(StateHasChanged);
        }
    }
    #endregion Methods

    #region Darstellung

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each query's OnChange is an EventCallback on this component, so crossing a breakpoint
        // re-renders it and every size-dependent value below is recomputed.
        RenderMediaQuery(builder, 0, WindowBreakPoints.SmallDown, matches => isSmallDown = matches);
        RenderMediaQuery(builder, 1, WindowBreakPoints.MediumUp, matches => isMediumUp = matches);
        RenderMediaQuery(builder, 2, WindowBreakPoints.LargeUp, matches => isLargeUp = matches);

        // Small screens open tooltips on click; larger ones open them on hover.
        var tooltipShowOn = isSmallDown ? TooltipShowEvent.Click : TooltipShowEvent.Hover;

        builder.OpenComponent<TelerikTooltip>(3);
        // Attaches to every i element that carries a title attribute, shown above the element.
        builder.AddComponentParameter(4, "TargetSelector", "i[title]");
        builder.AddComponentParameter(5, "Width", "250px");
        builder.AddComponentParameter(6, "ShowOn", tooltipShowOn);
        builder.AddComponentParameter(7, "Position", TooltipPosition.Top);
        builder.AddComponentParameter(8, "Class", "k-bg-primary");
        builder.CloseComponent();

        builder.OpenComponent<TelerikTooltip>(9);
        // Targets the element with id kappa, which is the wrapper div of each capacity gauge in
        // RenderKapazitaet.
        builder.AddComponentParameter(10, "TargetSelector", "#kappa");
        builder.AddComponentParameter(11, "Width", "250px");
        builder.AddComponentParameter(12, "ShowOn", tooltipShowOn);
        builder.AddComponentParameter(13, "Position", TooltipPosition.Bottom);
        builder.CloseComponent();

        builder.OpenComponent<TelerikGrid<SeminarViewModel>>(14);
        // The pointer class always applies; no-toolbar is added only when HasToolBar is false,
        // while the toolbar template is still passed.
        builder.AddComponentParameter(15, "Class", HasToolBar ? "pointer" : "no-toolbar pointer");
        builder.AddComponentParameter(16, "Data", BuchbareSeminare);
        builder.AddComponentParameter(17, "OnRowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OnRowClickHandler));
        builder.AddComponentParameter(18, "Sortable", true);
        builder.AddComponentParameter(19, "Size", size);
        builder.AddComponentParameter(20, "Pageable", true);
        builder.AddComponentParameter(21, "GridToolBarTemplate", (RenderFragment)RenderToolBar);
        builder.AddComponentParameter(22, "GridColumns", (RenderFragment)RenderSeminarColumns);
        // Each expanded seminar gets its own nested unit grid from RenderSeminarDetail.
        builder.AddComponentParameter(23, "DetailTemplate", (RenderFragment<SeminarViewModel>)RenderSeminarDetail);
        // Keeps Grid current so OnRowClickHandler can read and set the expansion state.
        builder.AddComponentReferenceCapture(24, value => Grid = (TelerikGrid<SeminarViewModel>)value);
        builder.CloseComponent();

        builder.OpenComponent<TelerikWindow>(25);
        // windowState is maximized on small screens and default otherwise.
        builder.AddComponentParameter(26, "State", windowState);
        builder.AddComponentParameter(27, "Size", "lg");
        builder.AddComponentParameter(28, "Modal", true);
        builder.AddComponentParameter(29, "CloseOnOverlayClick", true);
        builder.AddComponentParameter(30, "Visible", showBuchungsWindow);
        // Keeps showBuchungsWindow in step when the window closes itself, through its Close action
        // or an overlay click; otherwise the next render would pass Visible true again.
        builder.AddComponentParameter(31, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { showBuchungsWindow = value; }));
        builder.AddComponentParameter(32, "WindowTitle", (RenderFragment)RenderWindowTitle);
        builder.AddComponentParameter(33, "WindowActions", (RenderFragment)RenderWindowActions);
        builder.AddComponentParameter(34, "WindowContent", (RenderFragment)RenderWindowContent);
        builder.CloseComponent();
    }

    /// <summary>
    /// The region gives each media query its own sequence space, so the inner numbers 0–2 can
    /// repeat across the three calls, distinguished by the outer sequence.
    /// </summary>
    private void RenderMediaQuery(RenderTreeBuilder builder, int sequence, string media, Action<bool> onChange)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TelerikMediaQuery>(0);
        builder.AddComponentParameter(1, "Media", media);
        builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<bool>(this, onChange));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderToolBar(RenderTreeBuilder builder)
    {
        // The spacer pushes the search box to the right end of the toolbar.
        builder.AddMarkupContent(0, "<span class=\"k-toolbar-spacer\"></span>");
        builder.OpenComponent<GridSearchBox>(1);
        // The search only runs after 200 ms without typing.
        builder.AddComponentParameter(2, "DebounceDelay", 200);
        builder.CloseComponent();
    }

    private void RenderSeminarColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridColumn>(0);
        // Hidden key column; it is never displayed.
        builder.AddComponentParameter(1, "Field", "SeminarId");
        builder.AddComponentParameter(2, "Visible", (bool?)false);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(3);
        builder.AddComponentParameter(4, "Field", "Titel");
        builder.AddComponentParameter(5, "Title", "Titel");
        // titleWidth is empty, meaning automatic width, from medium screens up, and 120px below
        // that.
        builder.AddComponentParameter(6, "Width", titleWidth);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(7);
        builder.AddComponentParameter(8, "Field", "Typ");
        builder.AddComponentParameter(9, "Title", "Typ");
        builder.AddComponentParameter(10, "Width", "160px");
        // The type column appears only from the medium breakpoint up.
        builder.AddComponentParameter(11, "Visible", (bool?)isMediumUp);
        builder.CloseComponent();
    }

    /// <summary>
    /// Detailansicht eines Kursblocks mit den noch nicht abgelaufenen Seminareinheiten
    /// </summary>
    private RenderFragment RenderSeminarDetail(SeminarViewModel seminar) => builder =>
    {
        // Uses a strict comparison against midnight today, so a unit whose AblaufDatum falls on
        // today at midnight is already excluded. The list is rebuilt on every render of the detail
        // row.
        var termine = seminar.TeilnehmerSeminareinheiten.Where(ts => ts.AblaufDatum > DateTime.Today).ToList();

        builder.OpenComponent<TelerikGrid<TeilnehmerSeminarEinheitViewModel>>(0);
        builder.AddComponentParameter(1, "Class", HasToolBar ? "pointer" : "no-toolbar pointer");
        builder.AddComponentParameter(2, "Data", termine);
        builder.AddComponentParameter(3, "OnRowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OnDetailRowClickHandler));
        builder.AddComponentParameter(4, "Sortable", true);
        builder.AddComponentParameter(5, "Pageable", true);
        builder.AddComponentParameter(6, "GridToolBarTemplate", (RenderFragment)RenderToolBar);
        // The lambda captures the seminar so the address column can depend on its Typ.
        builder.AddComponentParameter(7, "GridColumns", (RenderFragment)(columns => RenderSeminarEinheitColumns(columns, seminar)));
        builder.CloseComponent();
    };

    private void RenderSeminarEinheitColumns(RenderTreeBuilder builder, SeminarViewModel seminar)
    {
        builder.OpenComponent<GridColumn>(0);
        builder.AddComponentParameter(1, "Field", "DatumsAngabe");
        builder.AddComponentParameter(2, "Title", "Datum");
        // Date and capacity columns are hidden on small screens; RenderSeminarEinheitTitel shows
        // both values inline there instead.
        builder.AddComponentParameter(3, "Visible", (bool?)!isSmallDown);
        builder.AddComponentParameter(4, "Width", "200px");
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(5);
        builder.AddComponentParameter(6, "Field", "RestKapazitaet");
        builder.AddComponentParameter(7, "Title", "Freie Plätze");
        builder.AddComponentParameter(8, "Width", "120px");
        builder.AddComponentParameter(9, "TextAlign", (ColumnTextAlign?)ColumnTextAlign.Center);
        builder.AddComponentParameter(10, "Visible", (bool?)!isSmallDown);
        builder.AddComponentParameter(11, "Template", (RenderFragment<object>)RenderKapazitaet);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(12);
        builder.AddComponentParameter(13, "Field", "Titel");
        builder.AddComponentParameter(14, "Title", "Titel");
        // An empty width lets the title column take the remaining space on small screens.
        builder.AddComponentParameter(15, "Width", isSmallDown ? "" : titleWidth);
        builder.AddComponentParameter(16, "Template", (RenderFragment<object>)RenderSeminarEinheitTitel);
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(17);
        builder.AddComponentParameter(18, "Field", "OrtId");
        builder.AddComponentParameter(19, "Title", "Adresse");
        builder.AddComponentParameter(20, "Width", "400px");
        // The address appears only for seminars whose Typ is exactly "Seminar", and not on small
        // screens.
        builder.AddComponentParameter(21, "Visible", (bool?)(seminar.Typ == "Seminar" && !isSmallDown));
        builder.AddComponentParameter(22, "Template", (RenderFragment<object>)RenderAdresse);
        builder.CloseComponent();
    }

    /// <summary>
    /// Freie Plätze als Halbkreisanzeige
    /// </summary>
    private RenderFragment RenderKapazitaet(object context) => builder =>
    {
        // Draws a half-circle gauge on a fixed 0–100 scale whose pointer is RestKapazitaet. For
        // example, a value of 40 fills 40 % of the arc and the centre label reads "40%". The hover
        // text gives the absolute FreiePlaetze count instead.
        if (context is TeilnehmerSeminarEinheitViewModel tse)
        {
            string freiePlaetzeText = $"Es sind noch {tse.FreiePlaetze} Plätze frei.";

            builder.OpenElement(0, "div");
            // This id is the target of the second tooltip in BuildRenderTree.
            builder.AddAttribute(1, "id", "kappa");
            builder.AddAttribute(2, "title", freiePlaetzeText);
            builder.OpenComponent<TelerikArcGauge>(3);
            builder.AddComponentParameter(4, "Width", "80px");
            builder.AddComponentParameter(5, "Height", "60px");
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(gauge =>
            {
                gauge.OpenComponent<ArcGaugeCenterLabel>(0);
                gauge.AddComponentParameter(1, "Template", (RenderFragment<GaugeCenterLabelTemplateContext>)(labelContext => label =>
                {
                    label.OpenElement(0, "div");
                    // The label colour and the pointer colour both come from RestKapazitaetColor,
                    // so they always match.
                    label.AddAttribute(1, "style", "color:" + tse.RestKapazitaetColor + ";");
                    label.OpenElement(2, "strong");
                    // Reads the value back from the gauge's first pointer, which is the only one
                    // defined below.
                    label.AddContent(3, labelContext.Pointers[0].Value);
                    label.AddContent(4, "%");
                    label.CloseElement();
                    label.CloseElement();
                }));
                gauge.CloseComponent();

                gauge.OpenComponent<ArcGaugeScales>(2);
                gauge.AddComponentParameter(3, "ChildContent", (RenderFragment)(scales =>
                {
                    scales.OpenComponent<ArcGaugeScale>(0);
                    scales.AddComponentParameter(1, "Min", (double?)0d);
                    scales.AddComponentParameter(2, "Max", (double?)100d);
                    scales.CloseComponent();
                }));
                gauge.CloseComponent();

                gauge.OpenComponent<ArcGaugePointers>(4);
                gauge.AddComponentParameter(5, "ChildContent", (RenderFragment)(pointers =>
                {
                    pointers.OpenComponent<ArcGaugePointer>(0);
                    pointers.AddComponentParameter(1, "Value", (double?)tse.RestKapazitaet);
                    pointers.AddComponentParameter(2, "Color", tse.RestKapazitaetColor);
                    pointers.CloseComponent();
                }));
                gauge.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }
    };

    /// <summary>
    /// Titel der Seminareinheit, auf kleinen Bildschirmen zusätzlich mit Datum und freien Plätzen
    /// </summary>
    private RenderFragment RenderSeminarEinheitTitel(object context) => builder =>
    {
        // On small screens, a row with the date and free-seat count is drawn above the title in
        // the capacity colour. This replaces the hidden columns. The title block below is rendered
        // at every size.
        if (context is TeilnehmerSeminarEinheitViewModel tse)
        {
            if (isSmallDown)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "fw-semibold small");
                builder.AddAttribute(2, "style", "color: " + tse.RestKapazitaetColor + ";");
                builder.OpenComponent<TelerikStackLayout>(3);
                builder.AddComponentParameter(4, "Orientation", StackLayoutOrientation.Horizontal);
                builder.AddComponentParameter(5, "HorizontalAlign", StackLayoutHorizontalAlign.Stretch);
                builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(stack =>
                {
                    stack.OpenElement(0, "div");
                    stack.OpenComponent<FontAwesomeIcon>(1);
                    // Uses the injected icon class for this date marker.
                    stack.AddComponentParameter(2, "IconClass", fontawesome.BuchbareTermine);
                    stack.AddComponentParameter(3, "MarginEnd", (int?)1);
                    stack.AddComponentParameter(4, "Title", "Datum");
                    stack.CloseComponent();
                    stack.AddContent(5, tse.DatumsAngabe);
                    stack.CloseElement();

                    stack.OpenElement(6, "div");
                    stack.AddAttribute(7, "title", $"Es sind noch {tse.FreiePlaetze} Plätze frei.");
                    stack.AddAttribute(8, "class", "text-end");
                    // Shows the absolute seat count, not the percentage used by the gauge.
                    stack.AddContent(9, tse.FreiePlaetze);
                    stack.AddMarkupContent(10, " freie Plätze");
                    stack.CloseElement();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "text-wrap");
            // The title is repeated as a title attribute so wrapped or clipped text can still be
            // read on hover.
            builder.AddAttribute(9, "title", tse.Titel);
            builder.AddContent(10, tse.Titel);
            builder.CloseElement();
        }
    };

    private RenderFragment RenderAdresse(object context) => builder =>
    {
        // Renders only when SeminarOrt is a SeminarOrtViewModel; otherwise the cell stays empty.
        if (context is TeilnehmerSeminarEinheitViewModel einheit && einheit.SeminarOrt is SeminarOrtViewModel ort)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "title", ort.VolleAnschrift);
            builder.AddContent(2, ort.VolleAnschrift);
            builder.CloseElement();
        }
    };

    private void RenderWindowTitle(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "text-truncate");
        // All parts are null-conditional, so with no unit selected the title still renders, just
        // without values.
        builder.AddContent(2, $"{SelectedSeminarEinheit?.SeminarTyp}: {SelectedSeminarEinheit?.Titel} - {SelectedSeminarEinheit?.DatumsAngabe}");
        builder.CloseElement();
    }

    private void RenderWindowActions(RenderTreeBuilder builder)
    {
        // Maximize is offered only above the small breakpoint, since windowState already maximizes
        // the window there.
        if (!isSmallDown)
        {
            builder.OpenComponent<WindowAction>(0);
            builder.AddComponentParameter(1, "Name", "Maximize");
            builder.AddComponentParameter(2, "Title", "Maximieren");
            builder.CloseComponent();
        }
        builder.OpenComponent<WindowAction>(3);
        builder.AddComponentParameter(4, "Name", "Close");
        builder.AddComponentParameter(5, "Title", "Schliessen");
        builder.CloseComponent();
    }

    private void RenderWindowContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Buchen>(0);
        builder.AddAttribute(1, "SeminarEinheit", SelectedSeminarEinheit);
        // Lets Buchen close the window: it clears the flag, then re-renders this component,
        // because a plain Func does not do so automatically.
        builder.AddAttribute(2, "CloseForm", new Func<Task<bool>>(async () => { var closed = await Task.Run(() => showBuchungsWindow = false); await InvokeAsync(StateHasChanged); return closed; }));
        // A completed booking goes through OnAnmelden, which notifies the parent and then closes
        // the window.
        builder.AddAttribute(3, "OnSeminarEinheitBuchen", new Func<TeilnehmerEvent, Task>(OnAnmelden));
        builder.AddAttribute(4, "Settings", Settings);
        builder.CloseComponent();
    }

    #endregion Darstellung


    #region Parameters

    /// <summary>
    /// Supplies the icon class used in the small-screen unit title.
    /// </summary>
    [Inject]
    FontAwesomeIconClasses fontawesome { get; set; }

    /// <summary>
    /// Defaults to an empty list, so the grid renders without rows when no value is passed.
    /// </summary>
    [Parameter, EditorRequired]
    public List<SeminarViewModel> BuchbareSeminare { get; set; } = [];

    [Parameter, EditorRequired]
    public A1SettingsCollection Settings { get; set; }

    #endregion Parameters

    #region Properties

    /// <summary>
    /// Wird kein TollBar im Grid gewünscht, dann auf Falsch belegen!
    /// </summary>
    [Parameter]
    public bool HasToolBar { get; set; } = true;

    /// <summary>
    /// Buchbare zusammengefasste Kursblöcke
    /// </summary>
    TelerikGrid<SeminarViewModel> Grid { get; set; }

    /// <summary>
    /// Shared by the seminar and unit title columns.
    /// </summary>
    string titleWidth
    {
        get
        {
            if (isMediumUp)
            {
                return "";
            }
            return "120px";
        }
    }

    #region Fenstergruppenabfragen
    /// <summary>
    /// Ist der Bildschirm kleiner oder gleich breiter Smartphone (576 px)
    /// </summary>
    /// <returns>
    /// True - wenn kleiner/gleich breiter Smartphone
    /// False - wenn größer als breiter Smartphone
    /// </returns>
    bool isSmallDown { get; set; }

    /// <summary>
    /// Ist der Bildschirm größer oder gleich Tabelt Portrait (768px)
    /// </summary>
    /// <returns>
    /// True - wenn größer/gleich breiter Tablet
    /// False - wenn kleiner als breiter Tablet
    /// </returns>
    bool isMediumUp { get; set; }
    bool isLargeUp { get; set; }
    #endregion Fenstergruppenabfragen

    #region Darstellungsgröße
    /// <summary>
    /// Passed as the outer grid's Size; no code here changes it from md.
    /// </summary>
    string size { get; set; } = "md";
    #endregion Darstellungsgröße

    #region Buchungsfenster
    /// <summary>
    /// Soll das Fenster zur Termienbuchung visuell dargestellt werden.
    /// </summary>
    bool showBuchungsWindow { get; set; }

    /// <summary>
    /// Im Mobilbetrieb wird das Fenster maximiert dargestellt
    /// </summary>
    WindowState windowState
    {
        // Recomputed on each render, so crossing the small breakpoint switches an open window
        // between maximized and default.
        get
        {
            if (isSmallDown)
            {
                return WindowState.Maximized;
            }
            return WindowState.Default;
        }
    }

    /// <summary>
    /// Die im Buchungsfenster gewählte Seminareinheit
    /// </summary>
    TeilnehmerSeminarEinheitViewModel SelectedSeminarEinheit { get; set; }

    #endregion
    #endregion Properties
}
