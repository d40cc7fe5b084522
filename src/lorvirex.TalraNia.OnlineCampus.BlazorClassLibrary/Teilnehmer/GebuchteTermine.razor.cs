/*
 * Renders a participant's booked appointments as a Telerik grid built in code, with an optional
 * date-and-search toolbar, a compact single-column layout for small screens and an icon legend.
 * OnInitializedAsync fetches the display texts by key once and stores them in a dictionary.
 * GetCssClassAndTitle then maps each TeilnehmerEvent's flags, together with Settings, to an icon
 * class and tooltip text, and that pair feeds the status column, the compact template and the
 * legend. Three media queries set breakpoint flags that later renders read to switch column
 * visibility, the tooltip trigger and the legend orientation. Row clicks, export clicks and date
 * changes go to the parent through event callbacks, and a date change also rewrites the grid's
 * DatumVon filter through the captured grid reference.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Texte;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using static lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi.TexteHttpClient;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using lorvirex.TalraNia.Models.Core.Enums;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Teilnehmer
{
    /// <summary>
    /// Builds its markup in BuildRenderTree instead of a template, so every element and attribute
    /// carries a hand-assigned sequence number; numbers must stay unique and unchanged within each
    /// builder method so Blazor's diffing can match elements between renders.
    /// </summary>
    public class GebuchteTermine : ComponentBase
    {
        /// <summary>
        /// Shown in the date column and in the compact view in place of a date when GetTerminText
        /// finds no booked unit for the appointment.
        /// </summary>
        private const string TerminNichtGebucht = "Termin wurde nicht gebucht";

        /// <summary>
        /// Loads the display texts whose keys are listed in A1TexteKeysRequired.
        /// </summary>
        [Inject]
        private TexteHttpClient texteService { get; set; } = default!;

        /// <summary>
        /// Supplies the Font Awesome class strings used for the status icons, the export button and
        /// the booked marker.
        /// </summary>
        [Inject]
        private FontAwesomeIconClasses fontawesome { get; set; } = default!;

        /// <summary>
        /// Unfiltered source list for the grid; the legend is built from all of it, not just from
        /// the rows the grid filter currently shows.
        /// </summary>
        [Parameter, EditorRequired]
        public List<TeilnehmerEvent> Termine { get; set; } = new();

        [Parameter]
        public bool ShowDatumFilter { get; set; } = true;

        [Parameter]
        public bool ShowSearch { get; set; } = true;

        /// <summary>
        /// Start of the initial DatumVon filter, one month before today by default; the date picker
        /// writes the chosen date back into this property, and RenderNoData shows it in the
        /// empty-grid message.
        /// </summary>
        [Parameter]
        public DateTime DatumVon { get; set; } = DateTime.Today.AddMonths(-1);

        [Parameter, EditorRequired]
        public EventCallback<TeilnehmerEvent> OnTerminRowClicked { get; set; }

        /// <summary>
        /// Invoked only from IcalExport, always with a one-element list holding the clicked row.
        /// </summary>
        [Parameter, EditorRequired]
        public EventCallback<List<TeilnehmerEvent>> OnIcalExportClicked { get; set; }

        /// <summary>
        /// Read by GetCssClassAndTitle for the documents-only switch, the grace days after an event
        /// and the maximum months before registration opens; the legend is rendered only when it is
        /// set.
        /// </summary>
        [Parameter, EditorRequired]
        public A1SettingsCollection Settings { get; set; } = default!;

        /// <summary>
        /// Raised after the grid filter has been replaced, with the date the picker reported.
        /// </summary>
        [Parameter]
        public EventCallback<DateTime> OnDateValueChanged { get; set; }

        /// <summary>
        /// Maps text keys to texts; stays empty when loading fails, and then every lookup below
        /// yields an empty tooltip.
        /// </summary>
        private Dictionary<string, string> a1TexteDictionary { get; set; } = new();

        /// <summary>
        /// Builds a new list on each access; it is read once, as the key list for the single text
        /// request in OnInitializedAsync.
        /// </summary>
        private static List<string> A1TexteKeysRequired => new()
          {
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_AnmeldungErstAb",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_AnmeldungFristAbgelaufen",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_AnmeldungNochNichtMöglich",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_Ausgebucht",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_BegonnenAnmeldungMöglich",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_BegonnenAnmeldungNichtMehrMöglich",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_NichtAngemeldet",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_NichtTeilgenommen",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_NurUnterlagen",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_OnlineTutoriumBereitsTeilgenommen",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_VeranstaltungAbgesagt",
            "TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_VeranstaltungBereitsTeilgenommen",
            "TeilnehmerCampus_Veranstaltung_AnAbmelden_Angemeldet"
          };

        /// <summary>
        /// When both toolbar items are switched off, the grid gets an extra no-toolbar CSS class.
        /// </summary>
        public bool HasToolBar => ShowDatumFilter || ShowSearch;

        /// <summary>
        /// Breakpoint flags written by the TelerikMediaQuery callbacks; each callback is an
        /// EventCallback bound to this component, so a change triggers a re-render that picks up
        /// the new value.
        /// </summary>
        private bool isSmallDown { get; set; } = false;
        private bool isMediumUp { get; set; } = false;
        private bool isLargeUp { get; set; } = false;

        /// <summary>
        /// Fixed width for the title column on small screens; an empty string leaves the width to
        /// the grid.
        /// </summary>
        public string TitleWidth => isSmallDown ? "120px" : "";
        /// <summary>
        /// Set by the reference capture in BuildRenderTree once the grid has rendered;
        /// DateValueChangedHandler uses it to read and replace the grid state.
        /// </summary>
        private TelerikGrid<TeilnehmerEvent> Grid { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // AddMediaQuery uses three sequence numbers per call, hence the steps of three and the
            // tooltip starting at 9.
            AddMediaQuery(builder, 0, WindowBreakPoints.SmallDown, matches => isSmallDown = matches);
            AddMediaQuery(builder, 3, WindowBreakPoints.MediumUp, matches => isMediumUp = matches);
            AddMediaQuery(builder, 6, WindowBreakPoints.LargeUp, matches => isLargeUp = matches);

            // One tooltip serves every i element that carries a title attribute, which covers the
            // status icons in the grid, in the compact view and in the legend; on small screens it
            // opens on click instead of hover.
            builder.OpenComponent<TelerikTooltip>(9);
            builder.AddAttribute(10, "TargetSelector", "i[title]");
            builder.AddAttribute(11, "Width", "250px");
            builder.AddAttribute(12, "ShowOn", isSmallDown ? TooltipShowEvent.Click : TooltipShowEvent.Hover);
            builder.AddAttribute(13, "Position", TooltipPosition.Top);
            builder.AddAttribute(14, "Class", "k-bg-primary");
            builder.CloseComponent();

            builder.OpenComponent<TelerikGrid<TeilnehmerEvent>>(15);
            builder.AddAttribute(16, "Class", HasToolBar ? "pointer" : "no-toolbar pointer ");
            builder.AddAttribute(17, "Data", Termine);
            // Row clicks go straight to the parent through OnRowClickHandler; the export buttons
            // stop click propagation so that a click on them does not fire this as well.
            builder.AddAttribute(18, "OnRowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OnRowClickHandler));
            builder.AddAttribute(19, "OnRowRender", (Action<GridRowRenderEventArgs>)OnRowRenderHandler);
            // OnStateInit supplies the starting sort and date filter, so the grid opens already
            // filtered from DatumVon.
            builder.AddAttribute(20, "OnStateInit", EventCallback.Factory.Create<GridStateEventArgs<TeilnehmerEvent>>(this, OnStateInitHandler));
            builder.AddAttribute(21, "Sortable", true);
            builder.AddAttribute(22, "SelectionMode", GridSelectionMode.Single);
            builder.AddAttribute(23, "Pageable", false);
            builder.AddAttribute(24, "ShowColumnMenu", true);
            builder.AddAttribute(25, "GridToolBarTemplate", (RenderFragment)RenderToolBar);
            builder.AddAttribute(26, "NoDataTemplate", (RenderFragment)RenderNoData);
            builder.AddAttribute(27, "GridColumns", (RenderFragment)RenderColumns);
            // Holds no instance until the grid has rendered once.
            builder.AddComponentReferenceCapture(28, component => Grid = (TelerikGrid<TeilnehmerEvent>)component);
            builder.CloseComponent();

            // The legend depends on Settings because GetCssClassAndTitle reads it for several
            // states.
            if (Settings != null)
            {
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "mt-2");
                builder.OpenComponent<TelerikStackLayout>(31);
                builder.AddAttribute(32, "Orientation", isSmallDown ? StackLayoutOrientation.Vertical : StackLayoutOrientation.Horizontal);
                builder.AddAttribute(33, "HorizontalAlign", StackLayoutHorizontalAlign.Center);
                builder.AddAttribute(34, "Spacing", "4px");
                builder.AddAttribute(35, "ChildContent", (RenderFragment)RenderLegende);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Emits one TelerikMediaQuery using sequence, sequence+1 and sequence+2, so callers must
        /// space their sequence arguments at least three apart.
        /// </summary>
        private void AddMediaQuery(RenderTreeBuilder builder, int sequence, string media, Action<bool> onChange)
        {
            builder.OpenComponent<TelerikMediaQuery>(sequence);
            builder.AddAttribute(sequence + 1, "Media", media);
            builder.AddAttribute(sequence + 2, "OnChange", EventCallback.Factory.Create<bool>(this, onChange));
            builder.CloseComponent();
        }

        private void RenderToolBar(RenderTreeBuilder builder)
        {
            if (ShowDatumFilter)
            {
                builder.OpenComponent<TelerikFloatingLabel>(0);
                builder.AddAttribute(1, "Text", "Ab:");
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<TelerikDatePicker<DateTime>>(3);
                    content.AddAttribute(4, "Id", "start-date");
                    // OnChange fires when the user commits a date and runs
                    // DateValueChangedHandler, while ValueChanged below updates DatumVon; the
                    // handler builds its filter from DatumVon, not from the value passed to it.
                    content.AddAttribute(5, "OnChange", EventCallback.Factory.Create<object>(this, DateValueChangedHandler));
                    content.AddAttribute(6, "ShowWeekNumbers", true);
                    content.AddAttribute(7, "ShowOtherMonthDays", true);
                    content.AddAttribute(8, "Value", DatumVon);
                    content.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => DatumVon = value));
                    // ValueExpression is supplied alongside Value and ValueChanged, as Blazor's
                    // two-way binding does for input components.
                    content.AddAttribute(10, "ValueExpression", (Expression<Func<DateTime>>)(() => DatumVon));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }
            if (ShowSearch)
            {
                // The spacer pushes the search box to the right edge of the toolbar.
                builder.AddMarkupContent(11, "<span class=\"k-toolbar-spacer\"></span>");
                // Telerik's grid search box filters the rows and waits 200 ms after the last
                // keystroke before it applies the search.
                builder.OpenComponent<GridSearchBox>(12);
                builder.AddAttribute(13, "DebounceDelay", 200);
                builder.CloseComponent();
            }
        }

        private void RenderNoData(RenderTreeBuilder builder)
        {
            // Shown when no row passes the current filters; the date is formatted in the current
            // culture's short format.
            builder.OpenElement(0, "span");
            builder.AddContent(1, "Keine Termine ab ");
            builder.AddContent(2, DatumVon.ToShortDateString());
            builder.CloseElement();
        }

        private void RenderColumns(RenderTreeBuilder builder)
        {
            // Compact column, visible only on small screens. It replaces all the other columns
            // there by stacking date, title, status and export in one cell through
            // RenderTerminKompakt.
            builder.OpenComponent<GridColumn>(0);
            // Both date columns bind Field DatumVon, so sorting, filtering and the default sort
            // act on the appointment start rather than on the text displayed.
            builder.AddAttribute(1, "Field", "DatumVon");
            builder.AddAttribute(2, "Title", "Termin");
            builder.AddAttribute(3, "Visible", (bool?)isSmallDown);
            builder.AddAttribute(4, "Template", (RenderFragment<object>)RenderTerminKompakt);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(5);
            builder.AddAttribute(6, "Field", "DatumVon");
            builder.AddAttribute(7, "Title", "Termin");
            builder.AddAttribute(8, "Width", "160px");
            builder.AddAttribute(9, "Visible", (bool?)!isSmallDown);
            // Templates receive the row as object and render nothing when it is not a
            // TeilnehmerEvent.
            builder.AddAttribute(10, "Template", (RenderFragment<object>)(context => content =>
            {
                if (context is TeilnehmerEvent te)
                {
                    content.OpenElement(11, "span");
                    content.AddAttribute(12, "class", "text-wrap");
                    content.AddContent(13, GetTerminText(te));
                    content.CloseElement();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(14);
            builder.AddAttribute(15, "Field", "Titel");
            builder.AddAttribute(16, "Title", "Titel");
            builder.AddAttribute(17, "Width", TitleWidth);
            builder.AddAttribute(18, "Visible", (bool?)!isSmallDown);
            builder.AddAttribute(19, "Template", (RenderFragment<object>)(context => content =>
            {
                if (context is TeilnehmerEvent te)
                {
                    content.OpenElement(20, "span");
                    content.AddAttribute(21, "class", "text-wrap");
                    content.AddContent(22, te.Titel);
                    content.CloseElement();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(23);
            // Sorting and filtering use OrtId, while the cell shows the full address of
            // SeminarOrt; a row without SeminarOrt leaves the cell empty.
            builder.AddAttribute(24, "Field", "OrtId");
            builder.AddAttribute(25, "Title", "Adresse");
            builder.AddAttribute(26, "Width", "250px");
            builder.AddAttribute(27, "Visible", (bool?)!isSmallDown);
            builder.AddAttribute(28, "Template", (RenderFragment<object>)(context => content =>
            {
                if (context is TeilnehmerEvent te && te.SeminarOrt is { } ort)
                {
                    content.OpenElement(29, "span");
                    content.AddAttribute(30, "class", "text-wrap");
                    content.AddContent(31, ort.VolleAnschrift);
                    content.CloseElement();
                }
            }));
            builder.CloseComponent();

            // Has no template, so the grid renders the Typ value as it is.
            builder.OpenComponent<GridColumn>(32);
            builder.AddAttribute(33, "Field", "Typ");
            builder.AddAttribute(34, "Title", "Typ");
            builder.AddAttribute(35, "Width", "150px");
            builder.AddAttribute(36, "Visible", (bool?)!isSmallDown);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(37);
            // Field Teilgenommen makes this column sort by the participation flag only, not by the
            // icon shown; its column menu is turned off.
            builder.AddAttribute(38, "Field", "Teilgenommen");
            builder.AddAttribute(39, "Title", "Status");
            builder.AddAttribute(40, "Width", "140px");
            builder.AddAttribute(41, "TextAlign", (ColumnTextAlign?)ColumnTextAlign.Center);
            builder.AddAttribute(42, "ShowColumnMenu", false);
            builder.AddAttribute(43, "Visible", (bool?)!isSmallDown);
            builder.AddAttribute(44, "Template", (RenderFragment<object>)(context => content =>
            {
                if (context is TeilnehmerEvent te)
                {
                    // Any exception thrown while choosing the icon is swallowed and leaves just
                    // this status cell empty.
                    try
                    {
                        var (cssClass, title) = GetCssClassAndTitle(te);
                        content.OpenElement(45, "i");
                        content.AddAttribute(46, "class", cssClass + " fa-lg");
                        content.AddAttribute(47, "title", title);
                        content.CloseElement();
                    }
                    catch (Exception)
                    {
                    }
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(48);
            builder.AddAttribute(49, "Title", "Export");
            builder.AddAttribute(50, "Width", "100px");
            builder.AddAttribute(51, "Editable", false);
            builder.AddAttribute(52, "TextAlign", (ColumnTextAlign?)ColumnTextAlign.Center);
            builder.AddAttribute(53, "Visible", (bool?)!isSmallDown);
            builder.AddAttribute(54, "Template", (RenderFragment<object>)(context => content =>
            {
                if (context is TeilnehmerEvent te)
                {
                    content.OpenElement(55, "div");
                    // Stopping propagation keeps a click on the export button from also reaching
                    // the grid's row click, which would fire OnTerminRowClicked.
                    content.AddEventStopPropagationAttribute(56, "onclick", true);
                    content.AddEventPreventDefaultAttribute(57, "onclick", true);
                    content.OpenComponent<TelerikButton>(58);
                    content.AddAttribute(59, "FillMode", "link");
                    content.AddAttribute(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IcalExport(te)));
                    // Icon is passed as an object holding the Font Awesome class string plus the
                    // large-size modifier.
                    content.AddAttribute(61, "Icon", (object)(fontawesome.IcalExport + " fa-lg"));
                    content.AddAttribute(62, "ThemeColor", "primary");
                    content.AddAttribute(63, "Title", "Termin Export");
                    content.CloseComponent();
                    content.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns a fragment per row for the compact column: the booked marker with the date text,
        /// then the title with the status icon, then a text export link. Contexts that are not a
        /// TeilnehmerEvent render nothing.
        /// </summary>
        private RenderFragment RenderTerminKompakt(object context) => builder =>
        {
            if (context is not TeilnehmerEvent termin)
            {
                return;
            }

            // Computed before the stack layout opens; the nested ChildContent fragment captures
            // the result.
            var (fontawesomeClass, title) = GetCssClassAndTitle(termin);
            builder.OpenComponent<TelerikStackLayout>(0);
            builder.AddAttribute(1, "VerticalAlign", StackLayoutVerticalAlign.Stretch);
            builder.AddAttribute(2, "Orientation", StackLayoutOrientation.Vertical);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(4, "div");
                content.OpenElement(5, "i");
                content.AddAttribute(6, "class", fontawesome.VeranstaltungenGebucht + " me-1");
                content.CloseElement();
                content.OpenElement(7, "span");
                content.AddAttribute(8, "class", "text-wrap");
                content.AddContent(9, GetTerminText(termin));
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(10, "div");
                content.OpenElement(11, "span");
                content.AddAttribute(12, "class", "text-wrap");
                content.AddContent(13, termin.Titel);
                content.CloseElement();
                content.OpenElement(14, "i");
                content.AddAttribute(15, "class", fontawesomeClass + " fa-lg ms-1");
                content.AddAttribute(16, "title", title);
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(17, "div");
                // Same propagation guard as in the export column.
                content.AddEventStopPropagationAttribute(18, "onclick", true);
                content.AddEventPreventDefaultAttribute(19, "onclick", true);
                content.OpenComponent<TelerikButton>(20);
                content.AddAttribute(21, "FillMode", "link");
                content.AddAttribute(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IcalExport(termin)));
                content.AddAttribute(23, "ThemeColor", "primary");
                content.AddAttribute(24, "Title", "Termin Export");
                content.AddAttribute(25, "Class", "px-0 border-0");
                content.AddAttribute(26, "ChildContent", (RenderFragment)(button => button.AddMarkupContent(27, "<span>Termin exportieren</span>")));
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();
        };

        private void RenderLegende(RenderTreeBuilder builder)
        {
            // Adds one legend entry per distinct icon class among all Termine, in first-seen
            // order. DistinctBy keeps the first title for each class, so an icon shared by several
            // states shows only the text of the earliest such appointment. For example,
            // VeranstaltungenFrist is used both for the registration-not-yet-open message and for
            // the participation-being-processed message, and whichever comes first in Termine
            // labels it. An empty list yields no entries.
            foreach (var (cssClass, title) in Termine.Select(GetCssClassAndTitle).DistinctBy(s => s.cssClass))
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "me-1");
                builder.OpenElement(2, "i");
                builder.AddAttribute(3, "class", cssClass + " me-1");
                builder.AddAttribute(4, "title", title);
                builder.CloseElement();
                builder.OpenElement(5, "span");
                builder.AddAttribute(6, "class", "fst-italic");
                builder.AddContent(7, title);
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private static string GetTerminText(TeilnehmerEvent termin)
        {
            // SeminarTypId values 8 and 4 show the short start date. A null type id counts as 0
            // and takes the other branch. For example, type 4 with SeminarEinheitId 0 yields the
            // not-booked text, and type 4 with a positive unit id but no DatumVon yields an empty
            // string.
            if (termin.SeminarTypId.GetValueOrDefault() == 8 || termin.SeminarTypId.GetValueOrDefault() == 4)
            {
                return termin.SeminarEinheitId <= 0 ? TerminNichtGebucht : termin.DatumVon?.ToShortDateString() ?? "";
            }
            // Every other type shows the Datum text when a unit is booked.
            return termin.SeminarEinheitId > 0 ? termin.Datum : TerminNichtGebucht;
        }

        /// <summary>
        /// The grid renders before this await completes, so tooltips and legend texts stay empty
        /// until the texts arrive and Blazor renders again after initialization finishes.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            var (texteResponse, allTexteList) = await texteService.GetTexteFromTextKeyListAsync(A1TexteKeysRequired);
            // On a failed response or a null list the dictionary stays empty.
            if (texteResponse.IsSuccessStatusCode && allTexteList != null)
            {
                // Null keys and null texts become empty strings; duplicate keys, including two
                // null keys, make ToDictionary throw.
                a1TexteDictionary = allTexteList.ToDictionary(t => t.TextKey ?? "", t => t.Text ?? "");
            }
        }

        /// <summary>
        /// Colours the whole row by precedence: taken part first, then cancelled, then past events,
        /// where online tutorials get the secondary colour and others the warning colour; upcoming
        /// rows get no extra class.
        /// </summary>
        public void OnRowRenderHandler(GridRowRenderEventArgs args)
        {
            if (args.Item is TeilnehmerEvent te)
            {
                args.Class = te.Teilgenommen ? "k-text-primary" :
                    te.Abgesagt ? "k-text-warning" :
                    te.VeranstaltungVorbei ? te.SeminarForm == SeminarFormen.OnlineTutorium ? "k-text-secondary" : "k-text-warning" : "";
            }
        }

        /// <summary>
        /// Runs when the grid initializes. It sorts by DatumVon ascending and keeps rows whose
        /// DatumVon is on or after the DatumVon parameter. With the date filter hidden, the bound
        /// becomes DateTime.MinValue, which lets every dated row through.
        /// </summary>
        private void OnStateInitHandler(GridStateEventArgs<TeilnehmerEvent> args)
        {
            var gridState = new GridState<TeilnehmerEvent>
            {
                SortDescriptors = new List<SortDescriptor> { new SortDescriptor { Member = "DatumVon", SortDirection = ListSortDirection.Ascending } },
                FilterDescriptors = new List<IFilterDescriptor>
                        {
                            new CompositeFilterDescriptor
                            {
                                // The single filter sits inside a composite descriptor, the same
                                // shape that DateValueChangedHandler rebuilds when the date
                                // changes.
                                FilterDescriptors = new FilterDescriptorCollection()
                                {
                                    new FilterDescriptor{ Member = "DatumVon", Operator = FilterOperator.IsGreaterThanOrEqualTo, Value = ShowDatumFilter ? DatumVon : DateTime.MinValue, MemberType = typeof(DateTime) }
                                }
                            }
                        }
            };
            args.GridState = gridState;
        }

        /// <summary>
        /// Forwards only TeilnehmerEvent rows to the parent; anything else is ignored.
        /// </summary>
        private async Task OnRowClickHandler(GridRowClickEventArgs args)
        {
            if (args.Item is TeilnehmerEvent te)
            {
                await OnTerminRowClicked.InvokeAsync(te);
            }
        }

        /// <summary>
        /// Applies a newly committed picker date to the live grid. It removes the DatumVon filters
        /// from the current state, adds a fresh composite filter, pushes the state back and only
        /// then notifies the parent. The rest of the state is reused as read.
        /// </summary>
        private async Task DateValueChangedHandler(object value)
        {
            if (value is DateTime dt)
            {
                var currentState = Grid.GetState();
                // Copied into a new list first, because removing items from FilterDescriptors
                // while enumerating that same collection would fail.
                var existingList = new List<IFilterDescriptor>(currentState.FilterDescriptors.GetFiltersForMember("DatumVon"));
                for (int i = 0; i < existingList.Count(); i++)
                {
                    currentState.FilterDescriptors.Remove(existingList.ElementAt(i));
                }
                // The bound is read from DatumVon, which the picker's ValueChanged binding
                // updates; dt itself is only passed on to the parent.
                var desc = new CompositeFilterDescriptor
                {
                    FilterDescriptors = new FilterDescriptorCollection()
                                {
                                    new FilterDescriptor{ Member = "DatumVon", Operator = FilterOperator.IsGreaterThanOrEqualTo, Value = ShowDatumFilter ? DatumVon : DateTime.MinValue, MemberType = typeof(DateTime) }
                                }
                };
                currentState.FilterDescriptors.Add(desc);
                // This handler is wired to a toolbar inside the grid, so the grid has already
                // rendered and the captured reference is set.
                await Grid.SetStateAsync(currentState);
                await OnDateValueChanged.InvokeAsync(dt);
            }
        }

        /// <summary>
        /// Wraps the clicked row in a one-element list for OnIcalExportClicked.
        /// </summary>
        private async Task IcalExport(TeilnehmerEvent te)
        {
            await OnIcalExportClicked.InvokeAsync(new List<TeilnehmerEvent> { te });
        }

        /// <summary>
        /// Picks the status icon class and tooltip for an appointment. Cases are tested top to
        /// bottom and the first match wins, so their order sets the priority: documents-only,
        /// running, past, cancelled, registered, registration not yet open, registration still
        /// open, then deadline passed. Missing texts fall back to an empty string.
        /// </summary>
        private (string cssClass, string title) GetCssClassAndTitle(TeilnehmerEvent? teilnehmerEvent)
        {
            (string cssClass, string title) retVal;
            switch (teilnehmerEvent)
            {
                // Documents-only bookings take priority over every date-based state, but only when
                // Settings enables that mode.
                case { NurUnterlagen: true } when Settings.UseAnmeldungNurUnterlagen:
                    retVal = (fontawesome.VeranstaltungNurUnterlagen, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_NurUnterlagen", ""));
                    break;
                // Running event: online tutorials get the text that registration is still
                // possible, other forms the text that it no longer is.
                case { VeranstaltungHatBegonnen: true, VeranstaltungVorbei: false }:
                    retVal = teilnehmerEvent.SeminarForm == SeminarFormen.OnlineTutorium ?
                        (fontawesome.VeranstaltungHatBegonnen, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_BegonnenAnmeldungMöglich", "")) :
                        (fontawesome.VeranstaltungHatBegonnen, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_BegonnenAnmeldungNichtMehrMöglich", ""));
                    break;
                // Every past event lands here. Taken part wins, then cancelled, then online
                // tutorials, which get the repeat icon with the already-taken-part text even
                // without participation.
                case { VeranstaltungVorbei: true } or { VeranstaltungHatBegonnen: false, VeranstaltungVorbei: true }:
                    // For other forms without participation, the grace period decides. While
                    // DatumBis plus KarenzTageSeminarteilnahme days is still after today, a
                    // processing message names that date; after that, the not-taken-part icon
                    // shows. With 14 grace days and an event that ended 5 days ago, the message
                    // names a day 9 days ahead. A null DatumBis makes the comparison false and
                    // leads straight to not taken part.
                    retVal = teilnehmerEvent.Teilgenommen ?
                        teilnehmerEvent.SeminarForm == SeminarFormen.OnlineTutorium ?
                            (fontawesome.Wiederholen, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_OnlineTutoriumBereitsTeilgenommen", "")) :
                            (fontawesome.Teilgenommen, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_VeranstaltungBereitsTeilgenommen", "")) :
                        teilnehmerEvent.Abgesagt ?
                            (fontawesome.Abgesagt, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_VeranstaltungAbgesagt", "")) :
                        teilnehmerEvent.SeminarForm == SeminarFormen.OnlineTutorium ?
                            (fontawesome.Wiederholen, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_OnlineTutoriumBereitsTeilgenommen", "")) :
                            (teilnehmerEvent?.DatumBis?.AddDays(Settings.KarenzTageSeminarteilnahme) > DateTime.Today ?
                                (fontawesome.VeranstaltungenFrist, $"Das Eintragen der Teilnahme wird derzeit bearbeitet und steht Ihnen spätestens ab {teilnehmerEvent.DatumBis.Value.AddDays(Settings.KarenzTageSeminarteilnahme):d} zur Verfügung.") :
                                (fontawesome.NichtTeilgenommen, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_NichtTeilgenommen", "")));
                    break;
                // Only upcoming cancelled events reach here, because running and past ones matched
                // earlier cases.
                case { Abgesagt: true }:
                    retVal = (fontawesome.Abgesagt, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_VeranstaltungAbgesagt", ""));
                    break;
                case { Angemeldet: true }:
                    retVal = (fontawesome.Angemeldet, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_AnAbmelden_Angemeldet", ""));
                    break;
                // Registration not yet open: the message names the start date minus
                // MaxFristMonateAnmeldungSeminar months. With a 6-month limit and an event 8
                // months away, the text names a day about 2 months from now; a null DatumVon
                // leaves the date blank.
                case { DatumFreigabe: false } or { TerminFreigabe: false } or { AnmeldungNochNichtMoeglich: true }:
                    retVal = (fontawesome.VeranstaltungenFrist, $"Eine Anmeldung zu dieser Veranstaltung ist erst ab {teilnehmerEvent.DatumVon?.AddMonths(- Settings.MaxFristMonateAnmeldungSeminar):d} möglich.");
                    break;
                // Registration still open: the start lies more than AnmeldeFristInTagenVorher days
                // ahead. With a 7-day lead time, an event 10 days away lands here and one 5 days
                // away falls through; a null DatumVon makes the comparison false.
                case { } when (teilnehmerEvent.DatumVon > DateTime.Today.AddDays(teilnehmerEvent.AnmeldeFristInTagenVorher)):
                    retVal = (fontawesome.VeranstaltungKeineAnmeldung, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_NichtAngemeldet", ""));
                    break;
                // Null events and events whose registration window has closed end here; non-null
                // events that reach this point have already failed the AnmeldungNochNichtMoeglich
                // check above.
                case null:
                case { AnmeldungNochNichtMoeglich: false }:
                    retVal = (fontawesome.VeranstaltungAnmeldungFristAbgelaufen, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_AnmeldungFristAbgelaufen", ""));
                    break;
                default:
                    retVal = (fontawesome.VeranstaltungenFrist, a1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_GebuchteVeranstaltungen_AnmeldungNochNichtMöglich", ""));
                    break;
            }

            return retVal;
        }
    }
}
