/*
 * Renders the second step of a university-statistics questionnaire as a hand-built Blazor render
 * tree of Telerik inputs, and writes every answer straight into the Hochschulstatistik view model
 * supplied by the parent. BuildRenderTree emits up to four fieldsets and hands each one's content
 * to a Build* helper. Each helper shows or hides inputs according to boolean answers already
 * stored in the model. Two parallel three-level cascades (Abschlussart, Abschluss, Studiumsart)
 * run through property setters that refilter Abschluesse and pack the chosen levels into EF073Wert
 * or EF062Wert. OnInitializedAsync seeds both cascades and restores stored choices, and the radio
 * OnChange handlers clear answers that no longer fit.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Hochschulstatistik
{
    /// <summary>
    /// Derives from ComponentBase directly and overrides BuildRenderTree instead of using Razor
    /// markup, so all visible output comes from the Rendering region. The parent owns the view
    /// model and the lookup lists; this component only reads the lists and mutates the model in
    /// place.
    /// </summary>
    public class HochschulstatistikStep2 : ComponentBase
    {
        #region Parameter

        /// <summary>
        /// Every input reads from and writes to this instance, so the parent sees each answer as
        /// soon as a ValueChanged callback runs. It must not be null: OnInitializedAsync and
        /// BuildRenderTree dereference it without a check.
        /// </summary>
        [Parameter][EditorRequired] public HochschulstatistikTeilnehmerViewModel Hochschulstatistik { get; set; }
        /// <summary>
        /// Source for the Hochschule dropdowns in three sections. Hochschulname serves as both
        /// display text and stored value, so the model receives the name itself.
        /// </summary>
        [Parameter][EditorRequired] public List<HochschulstatistikListHochschuleViewModel> Hochschulen { get; set; }
        /// <summary>
        /// Source for every Land dropdown; the Name property is both the shown text and the value
        /// written to the model.
        /// </summary>
        [Parameter][EditorRequired] public List<HochschulstatistikListLandViewModel> Laender { get; set; }
        /// <summary>
        /// Reasons offered for an interruption when IsZweitesStudium is true; the chosen Name is
        /// stored in EF026Wert.
        /// </summary>
        [Parameter][EditorRequired] public List<HochschulstatistikListBaseViewModel> Unterbrechungsarten { get; set; }
        /// <summary>
        /// Options for the "Semester der Einschreibung" dropdown; the selected Name goes to
        /// EF019Wert.
        /// </summary>
        [Parameter][EditorRequired] public List<HochschulstatistikListBaseViewModel> Semester { get; set; }
        /// <summary>
        /// Flat list of combinations, each carrying Abschlussart, Abschluss and Studiumsart. All
        /// three dropdown levels of both cascades are derived from it by filtering and
        /// de-duplicating. It may be null; the setters and OnInitializedAsync check for that and
        /// then leave the derived lists empty.
        /// </summary>
        [Parameter][EditorRequired] public List<HochschulstatistikListAbschlussViewModel> Abschluesse { get; set; }
        /// <summary>
        /// Plain year values for the enrolment-year dropdown, which binds to a nullable int so that
        /// no year needs to be chosen yet.
        /// </summary>
        [Parameter][EditorRequired] public List<int> EinschreibungsJahre { get; set; }
        /// <summary>
        /// Subject list for the two subject dropdowns of the previous-university section; the
        /// chosen names land in EF074Wert and EF075Wert.
        /// </summary>
        [Parameter][EditorRequired] public List<HochschulstatistikListStudienfachViewModel> Studienfaecher { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Top level of the main cascade, with one item per distinct Abschlussart. It is filled in
        /// OnInitializedAsync and never refiltered afterwards.
        /// </summary>
        private List<HochschulstatistikListAbschlussViewModel> AvailableAbschlussarten { get; set; } = new List<HochschulstatistikListAbschlussViewModel>();
        /// <summary>
        /// Second level of the main cascade, holding one item per Abschluss under the selected
        /// Abschlussart. It is replaced or emptied each time SelectedAbschlussart is set.
        /// </summary>
        private List<HochschulstatistikListAbschlussViewModel> AvailableAbschluesse { get; set; } = new List<HochschulstatistikListAbschlussViewModel>();
        /// <summary>
        /// Third level of the main cascade, holding one item per Studiumsart matching both selected
        /// upper levels. The SelectedAbschluss setter rebuilds it.
        /// </summary>
        private List<HochschulstatistikListAbschlussViewModel> AvailableAbschlussStudiumarten { get; set; } = new List<HochschulstatistikListAbschlussViewModel>();

        /// <summary>
        /// The same three levels for the Zweithörer cascade, kept in separate lists so that each
        /// section holds its own selections. After OnInitializedAsync, this top-level list is
        /// normally the same instance as AvailableAbschlussarten.
        /// </summary>
        private List<HochschulstatistikListAbschlussViewModel> AvailableAbschlussartenZweithoerer { get; set; } = new List<HochschulstatistikListAbschlussViewModel>();
        private List<HochschulstatistikListAbschlussViewModel> AvailableAbschluesseZweithoerer { get; set; } = new List<HochschulstatistikListAbschlussViewModel>();
        private List<HochschulstatistikListAbschlussViewModel> AvailableAbschlussStudiumartenZweithoerer { get; set; } = new List<HochschulstatistikListAbschlussViewModel>();

        /// <summary>
        /// Options for every Deutschland/Ausland radio group. The bool is true for abroad, so it
        /// maps directly onto the Is...Ausland flags of the model. The property is
        /// expression-bodied, so each read builds a new list.
        /// </summary>
        private List<KeyValuePair<string, bool>> RadioLand => new List<KeyValuePair<string, bool>>
        {
            new KeyValuePair<string, bool>("Deutschland", false),
            new KeyValuePair<string, bool>("Ausland", true),
        };

        /// <summary>
        /// Yes/no options mapping Nein to false and Ja to true; like RadioLand, it builds a new
        /// list on each read.
        /// </summary>
        private List<KeyValuePair<string, bool>> RadioJaNein => new List<KeyValuePair<string, bool>>
        {
            new KeyValuePair<string, bool>("Nein", false),
            new KeyValuePair<string, bool>("Ja", true),
        };

        private string selectedAbschlussart;
        /// <summary>
        /// Entry point of the main cascade. Setting it refilters the second level, then nulls
        /// SelectedAbschluss, whose setter empties the third level and nulls
        /// SelectedEinschreibungsart. That last step sets EF073Wert to null, so any assignment,
        /// even of the same value, drops the stored combination until all three levels are chosen
        /// again.
        /// </summary>
        public string SelectedAbschlussart
        {
            get => selectedAbschlussart;
            set
            {
                selectedAbschlussart = value;

                // Empties the current list in place. It is replaced by a new list when the guard
                // below passes, so it stays empty only for a blank selection or a missing
                // Abschluesse list, and the Abschluss dropdown then offers nothing.
                AvailableAbschluesse.Clear();
                if (!string.IsNullOrWhiteSpace(selectedAbschlussart) && Abschluesse != null)
                {
                    // Example: with the items (Bachelor, B.Sc., Vollzeit), (Bachelor, B.Sc.,
                    // Teilzeit) and (Master, M.Sc., Vollzeit), choosing Bachelor gives one item:
                    // the first B.Sc. entry. Only its Abschluss is shown and bound, so it does not
                    // matter which duplicate survives.
                    AvailableAbschluesse = Abschluesse.Where(s => s.Abschlussart == selectedAbschlussart).DistinctBy(s => s.Abschluss).ToList();
                }
                // Goes through the property setter, so the third-level list is emptied as well,
                // because a null Abschluss fails that setter's guard.
                SelectedAbschluss=null;
                // Leaves EF073Wert null whatever the SelectedAbschluss setter did, since a changed
                // Abschlussart invalidates the whole combination.
                SelectedEinschreibungsart=null;
                // Re-renders so the Abschluss dropdown gets its new Data and Enabled state. This
                // also runs during OnInitializedAsync when a stored value is restored.
                StateHasChanged();
            }
        }
        private string selectedAbschluss;
        /// <summary>
        /// Second level of the main cascade. It reads SelectedAbschlussart through the property, so
        /// it must be assigned after that property; the third level is built only when both are
        /// non-blank.
        /// </summary>
        public string SelectedAbschluss
        {
            get => selectedAbschluss; 
            set
            {
                selectedAbschluss = value;
                AvailableAbschlussStudiumarten.Clear();
                if (!string.IsNullOrWhiteSpace(selectedAbschluss) && !string.IsNullOrWhiteSpace(SelectedAbschlussart) && Abschluesse != null)
                {
                    // Continuing the example, Bachelor plus B.Sc. yields two items, Vollzeit and
                    // Teilzeit, one per Studiumsart.
                    AvailableAbschlussStudiumarten = Abschluesse.Where(s => s.Abschlussart == SelectedAbschlussart && s.Abschluss == selectedAbschluss).DistinctBy(s=>s.Studiumsart).ToList();
                }
                // A new Abschluss invalidates the chosen enrolment type, and through that setter
                // it also clears EF073Wert.
                SelectedEinschreibungsart = null;
                StateHasChanged();
            }
        }

        public string selectedEinschreibungsart;
        /// <summary>
        /// Last level of the main cascade. It filters nothing; it composes the answer stored on the
        /// model. It does not call StateHasChanged, because no other list depends on it.
        /// </summary>
        public string SelectedEinschreibungsart
        {
            get => selectedEinschreibungsart;
            set
            {
                selectedEinschreibungsart = value;
                // With all three parts set this gives, for example, "Bachelor~B.Sc.~Vollzeit"; any
                // null part gives null, so a partial choice never reaches the model. The check is
                // for null, not blank. The parts are joined without escaping, so
                // OnInitializedAsync splits them back correctly only while none contains a tilde.
                Hochschulstatistik.EF073Wert = SelectedAbschluss != null && SelectedAbschlussart != null && SelectedEinschreibungsart != null
                    ? $"{SelectedAbschlussart}~{SelectedAbschluss}~{SelectedEinschreibungsart}"
                    : null;
            }
        }

        private string selectedAbschlussartZweithoerer;
        /// <summary>
        /// Counterpart of SelectedAbschlussart for the Zweithörer section, with the same
        /// filter-and-reset chain. It works on the *Zweithoerer lists and ends in EF062Wert instead
        /// of EF073Wert.
        /// </summary>
        public string SelectedAbschlussartZweithoerer
        {
            get => selectedAbschlussartZweithoerer;
            set
            {
                selectedAbschlussartZweithoerer = value;

                // As in the main cascade, the list stays empty when no Abschlussart is chosen or
                // Abschluesse is null.
                AvailableAbschluesseZweithoerer.Clear();
                if (!string.IsNullOrWhiteSpace(selectedAbschlussartZweithoerer) && Abschluesse != null)
                {
                    // Filters the shared Abschluesse list by the Zweithörer Abschlussart and keeps
                    // the first item of each Abschluss.
                    AvailableAbschluesseZweithoerer = Abschluesse.Where(s => s.Abschlussart == selectedAbschlussartZweithoerer).DistinctBy(s => s.Abschluss).ToList();
                }
                // Both resets run through setters, so the third Zweithörer level is emptied and
                // EF062Wert becomes null.
                SelectedAbschlussZweithoerer = null;
                SelectedEinschreibungsartZweithoerer = null;
                StateHasChanged();
            }
        }
        private string selectedAbschlussZweithoerer;
        /// <summary>
        /// Second Zweithörer level. It depends on SelectedAbschlussartZweithoerer already being
        /// set, just as SelectedAbschluss depends on SelectedAbschlussart.
        /// </summary>
        public string SelectedAbschlussZweithoerer
        {
            get => selectedAbschlussZweithoerer;
            set
            {
                selectedAbschlussZweithoerer = value;

                AvailableAbschlussStudiumartenZweithoerer.Clear();
                if (!string.IsNullOrWhiteSpace(selectedAbschlussZweithoerer) && !string.IsNullOrWhiteSpace(SelectedAbschlussartZweithoerer) && Abschluesse != null)
                {
                    // Keeps one item per Studiumsart among entries matching both chosen Zweithörer
                    // levels.
                    AvailableAbschlussStudiumartenZweithoerer = Abschluesse.Where(s => s.Abschlussart == SelectedAbschlussartZweithoerer && s.Abschluss == selectedAbschlussZweithoerer).DistinctBy(s => s.Studiumsart).ToList();
                }
                // Changing the Abschluss invalidates the enrolment type and, through its setter,
                // the stored EF062Wert.
                SelectedEinschreibungsartZweithoerer = null;
                StateHasChanged();
            }
        }

        public string selectedEinschreibungsartZweithoerer;
        /// <summary>
        /// Final Zweithörer level; it only composes EF062Wert and triggers no re-render of its own.
        /// </summary>
        public string SelectedEinschreibungsartZweithoerer
        {
            get => selectedEinschreibungsartZweithoerer;
            set
            {
                selectedEinschreibungsartZweithoerer = value;
                // Same format as EF073Wert: "Abschlussart~Abschluss~Studiumsart" when all three
                // are non-null, otherwise null.
                Hochschulstatistik.EF062Wert = SelectedAbschlussZweithoerer != null && SelectedAbschlussartZweithoerer != null && SelectedEinschreibungsartZweithoerer != null
                    ? $"{SelectedAbschlussartZweithoerer}~{SelectedAbschlussZweithoerer}~{SelectedEinschreibungsartZweithoerer}"
                    : null;
            }
        }
        #endregion

        /// <summary>
        /// Runs once per component instance, before the first render. The top-level lists are built
        /// first because the restoring setters below filter Abschluesse and call StateHasChanged.
        /// The method awaits nothing and finally returns the base task.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            if (Abschluesse != null)
            {
                // GroupBy produces one group per distinct Abschlussart in order of first
                // appearance. Each group becomes a new item carrying only Abschlussart, which is
                // all the top-level dropdowns read. Example: Bachelor, Bachelor, Master gives two
                // items, Bachelor and Master.
                var abschlussarten = Abschluesse
                    .GroupBy(s => s.Abschlussart)
                    .Select(x=>new HochschulstatistikListAbschlussViewModel { Abschlussart = x.Key})
                    .DistinctBy(s=>s.Abschlussart)
                    .ToList();

                // On a new instance both lists start empty, so both receive this same list object;
                // the guard keeps a list that is already filled.
                if (!AvailableAbschlussarten.Any())
                    AvailableAbschlussarten = abschlussarten;

                if (!AvailableAbschlussartenZweithoerer.Any())
                    AvailableAbschlussartenZweithoerer = abschlussarten;
            }

            // Restores the main cascade from a saved EF073Wert. The value must split into at least
            // three tilde-separated parts, as written by the SelectedEinschreibungsart setter.
            if (!string.IsNullOrWhiteSpace(Hochschulstatistik.EF073Wert))
            {
                var sel = Hochschulstatistik.EF073Wert.Split('~');

                // Order matters. Each setter clears the levels below it and nulls EF073Wert, so
                // assigning Abschlussart, then Abschluss, then Einschreibungsart rebuilds both
                // filtered lists and finally writes the same string back. The parts are already
                // held in sel, so the interim null loses nothing.
                SelectedAbschlussart = sel[0];
                SelectedAbschluss = sel[1];
                SelectedEinschreibungsart = sel[2];
            }

            // Restores the Zweithörer cascade from EF062Wert under the same three-part rule.
            if (!string.IsNullOrWhiteSpace(Hochschulstatistik.EF062Wert))
            {
                var sel = Hochschulstatistik.EF062Wert.Split('~');

                // Same order as above; after the third assignment EF062Wert again holds the value
                // it had on entry.
                SelectedAbschlussartZweithoerer = sel[0];
                SelectedAbschlussZweithoerer = sel[1];
                SelectedEinschreibungsartZweithoerer = sel[2];
            }

            return base.OnInitializedAsync();
        }

        /// <summary>
        /// OnChange handler for the previous-semester yes/no group, which only needs a re-render.
        /// Answers below that group are kept when switching to Nein; they are just no longer shown.
        /// InvokeAsync runs StateHasChanged on the renderer's dispatcher.
        /// </summary>
        private async Task RadioGroupHasChange()
        {
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Handles a switch between Deutschland and Ausland for the first enrolment. It reads
        /// IsAusland, so it relies on ValueChanged having stored the new choice before OnChange
        /// fires. Hochschule (EF017Wert) and Land (EF018Wert) are both cleared because each choice
        /// shows only one of them.
        /// </summary>
        private async Task RadioGroupHasChangeErsteinschreibungAusland()
        {
            Hochschulstatistik.EF017Wert = null;
            Hochschulstatistik.EF018Wert = null;
            // Domestic answers are seeded with 1 Hochschulsemester, 0 Praxissemester and 0
            // Urlaubssemester. Abroad, all three are set to null, matching the inputs that
            // BuildErsteinschreibung renders only when IsAusland is false.
            Hochschulstatistik.AndereHochschuleAnzahlHochschulsemester = Hochschulstatistik.IsAusland ? null : 1;
            Hochschulstatistik.AndereHochschuleAnzahlPraxissemester = Hochschulstatistik.IsAusland ? null : 0;
            Hochschulstatistik.AndereHochschuleAnzahlUrlaubssemester = Hochschulstatistik.IsAusland ? null : 0;

            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Clears the Zweithörer Hochschule (EF060Wert) and Land (EF061Wert) answers, since
        /// BuildZweithoerer shows only one of them for each choice.
        /// </summary>
        private async Task RadioGroupHasChangeZweithoererAusland()
        {
            Hochschulstatistik.EF060Wert = null;
            Hochschulstatistik.EF061Wert = null;

            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Clears the previous-semester Hochschule (EF071Wert) and Land (EF072Wert) answers when
        /// their location radio flips.
        /// </summary>
        private async Task RadioGroupHasChangeAndereHochschuleAusland()
        {
            Hochschulstatistik.EF071Wert = null;
            Hochschulstatistik.EF072Wert = null;

            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Clears the interruption count and reason on every flip of the yes/no answer. With Nein
        /// they are hidden; with Ja they start empty.
        /// </summary>
        private async Task RadioGroupHasChangeGleicherStudiengang()
        {
            Hochschulstatistik.AndereHochschuleAnzahlUnterbrechungssemester = null;
            Hochschulstatistik.EF026Wert = null;
            await InvokeAsync(StateHasChanged);
        }

        #region Rendering

        /// <summary>
        /// Sequence numbers are literals kept unique across this method and all Build* helpers. The
        /// gaps (8 to 103, 113 to 142, 150 to 245, 254 to 377) belong to the helpers. Blazor's diff
        /// matches frames by these numbers, so new frames need unused numbers and existing ones
        /// keep theirs.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "fieldset");
            builder.AddAttribute(1, "class", "k-form-fieldset");
            builder.AddMarkupContent(2, "<legend class=\"k-form-legend\">Warst Du bereits an einer Hochschule eingeschrieben?</legend>\r\n    ");
            builder.OpenElement(3, "div");
            // Each fieldset stacks its inputs vertically, 10px apart, through a Telerik stack
            // layout.
            builder.OpenComponent<TelerikStackLayout>(4);
            builder.AddComponentParameter(5, "Orientation", StackLayoutOrientation.Vertical);
            builder.AddComponentParameter(6, "Spacing", "10px");
            // The helper method itself is passed as the RenderFragment. The stack layout calls it
            // with its own builder when it renders, so the helper reads the model's current state
            // every time.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildErsteinschreibung);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            // A plain line break between fieldsets, emitted as markup with its own sequence
            // number.
            builder.AddMarkupContent(104, "\r\n");

            builder.OpenElement(105, "fieldset");
            builder.AddAttribute(106, "class", "k-form-fieldset");
            builder.AddMarkupContent(107, "<legend class=\"k-form-legend\">Hast Du bereits ein Studium im gleichen Studiengang angefangen?</legend>\r\n    ");
            builder.OpenElement(108, "div");
            builder.OpenComponent<TelerikStackLayout>(109);
            builder.AddComponentParameter(110, "Orientation", StackLayoutOrientation.Vertical);
            builder.AddComponentParameter(111, "Spacing", "10px");
            builder.AddAttribute(112, "ChildContent", (RenderFragment)BuildGleicherStudiengang);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // The Zweithörer fieldset exists only while IsZweithoerer is true on the model; this
            // component never writes that flag.
            if (Hochschulstatistik.IsZweithoerer)
            {
                builder.OpenElement(143, "fieldset");
                builder.AddAttribute(144, "class", "k-form-fieldset");
                builder.AddMarkupContent(145, "<legend class=\"k-form-legend\">Einschreibung an einer anderen Hochschule - Zweithörerangaben</legend>\r\n    ");
                // Unlike the other three fieldsets, this one places the stack layout directly
                // inside the fieldset, without a wrapping div.
                builder.OpenComponent<TelerikStackLayout>(146);
                builder.AddComponentParameter(147, "Orientation", StackLayoutOrientation.Vertical);
                builder.AddComponentParameter(148, "Spacing", "10px");
                builder.AddAttribute(149, "ChildContent", (RenderFragment)BuildZweithoerer);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(246, "fieldset");
            builder.AddAttribute(247, "class", "k-form-fieldset");
            builder.AddMarkupContent(248, "<legend class=\"k-form-legend\">Warst Du im vorhergehenden Semester an einer anderen Hochschule eingeschrieben?</legend>\r\n    ");
            builder.OpenElement(249, "div");
            builder.OpenComponent<TelerikStackLayout>(250);
            builder.AddComponentParameter(251, "Orientation", StackLayoutOrientation.Vertical);
            builder.AddComponentParameter(252, "Spacing", "10px");
            builder.AddAttribute(253, "ChildContent", (RenderFragment)BuildVorherAndereHochschule);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Content of the first fieldset. IsAusland selects a Land dropdown bound to EF018Wert or a
        /// Hochschule dropdown bound to EF017Wert. Semester and enrolment year are asked in both
        /// cases, the three semester counts only for Deutschland.
        /// </summary>
        private void BuildErsteinschreibung(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikRadioGroup<KeyValuePair<string, bool>, bool>>(8);
            builder.AddComponentParameter(9, "Data", RadioLand);
            // OnChange resets dependent answers. The Value, ValueChanged and ValueExpression trio
            // below is the manual form of two-way binding, and ValueExpression lets the component
            // identify the bound field for form validation.
            builder.AddComponentParameter(10, "OnChange", EventCallback.Factory.Create<object>(this, RadioGroupHasChangeErsteinschreibungAusland));
            builder.AddComponentParameter(11, "TextField", "Key");
            builder.AddComponentParameter(12, "ValueField", "Value");
            builder.AddComponentParameter(13, "Layout", RadioGroupLayout.Horizontal);
            builder.AddComponentParameter(14, "Value", Hochschulstatistik.IsAusland);
            // Because the callback's receiver is this component, Blazor re-renders it after the
            // callback runs, which is what swaps the Land and Hochschule dropdowns.
            builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Hochschulstatistik.IsAusland = value));
            builder.AddComponentParameter(16, "ValueExpression", (Expression<Func<bool>>)(() => Hochschulstatistik.IsAusland));
            builder.CloseComponent();

            // Abroad, the country is asked instead of a university.
            if (Hochschulstatistik.IsAusland)
            {
                builder.OpenComponent<TelerikFloatingLabel>(17);
                builder.AddComponentParameter(18, "Text", "Land");
                builder.AddAttribute(19, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<TelerikDropDownList<HochschulstatistikListLandViewModel, string>>(20);
                    content.AddComponentParameter(21, "Data", Laender);
                    content.AddComponentParameter(22, "TextField", "Name");
                    content.AddComponentParameter(23, "ValueField", "Name");
                    // Virtual scrolling with a 30px item height and pages of 20 entries;
                    // Filterable with Contains lets the user type any part of a name. ItemHeight
                    // takes a decimal, hence 30m.
                    content.AddComponentParameter(24, "ScrollMode", DropDownScrollMode.Virtual);
                    content.AddComponentParameter(25, "Filterable", true);
                    content.AddComponentParameter(26, "ItemHeight", 30m);
                    content.AddComponentParameter(27, "PageSize", 20);
                    content.AddComponentParameter(28, "FilterOperator", StringFilterOperator.Contains);
                    content.AddComponentParameter(29, "Value", Hochschulstatistik.EF018Wert);
                    content.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF018Wert = value));
                    content.AddComponentParameter(31, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF018Wert));
                    content.AddComponentParameter(32, "DropDownListSettings", (RenderFragment)(settings =>
                    {
                        // Limits the opened popup to 250px in height.
                        settings.OpenComponent<DropDownListPopupSettings>(33);
                        settings.AddComponentParameter(34, "Height", "250px");
                        settings.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                // In Germany the university is picked from Hochschulen, using the same
                // virtual-scroll and filter settings as the Land dropdown.
                builder.OpenComponent<TelerikFloatingLabel>(35);
                builder.AddComponentParameter(36, "Text", "Hochschule");
                builder.AddAttribute(37, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<TelerikDropDownList<HochschulstatistikListHochschuleViewModel, string>>(38);
                    content.AddComponentParameter(39, "Data", Hochschulen);
                    content.AddComponentParameter(40, "TextField", "Hochschulname");
                    content.AddComponentParameter(41, "ValueField", "Hochschulname");
                    content.AddComponentParameter(42, "ScrollMode", DropDownScrollMode.Virtual);
                    content.AddComponentParameter(43, "Filterable", true);
                    content.AddComponentParameter(44, "ItemHeight", 30m);
                    content.AddComponentParameter(45, "PageSize", 20);
                    content.AddComponentParameter(46, "FilterOperator", StringFilterOperator.Contains);
                    content.AddComponentParameter(47, "Value", Hochschulstatistik.EF017Wert);
                    content.AddComponentParameter(48, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF017Wert = value));
                    content.AddComponentParameter(49, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF017Wert));
                    content.AddComponentParameter(50, "DropDownListSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<DropDownListPopupSettings>(51);
                        settings.AddComponentParameter(52, "Height", "250px");
                        settings.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Shown regardless of location; the dropdown has no filter or virtual scrolling.
            builder.OpenComponent<TelerikFloatingLabel>(53);
            builder.AddComponentParameter(54, "Text", "Semester der Einschreibung");
            builder.AddAttribute(55, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TelerikDropDownList<HochschulstatistikListBaseViewModel, string>>(56);
                content.AddComponentParameter(57, "Data", Semester);
                content.AddComponentParameter(58, "TextField", "Name");
                content.AddComponentParameter(59, "ValueField", "Name");
                content.AddComponentParameter(60, "Value", Hochschulstatistik.EF019Wert);
                content.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF019Wert = value));
                content.AddComponentParameter(62, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF019Wert));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(63, "\r\n            ");

            builder.OpenComponent<TelerikFloatingLabel>(64);
            builder.AddComponentParameter(65, "Text", "Einschreibungsjahr");
            builder.AddAttribute(66, "ChildContent", (RenderFragment)(content =>
            {
                // Primitive data, so no TextField or ValueField is needed. The nullable value type
                // keeps the model field empty until a year is picked.
                content.OpenComponent<TelerikDropDownList<int, int?>>(67);
                content.AddComponentParameter(68, "Data", EinschreibungsJahre);
                content.AddComponentParameter(69, "Value", Hochschulstatistik.AndereHochschuleEingeschriebenJahr);
                content.AddComponentParameter(70, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Hochschulstatistik.AndereHochschuleEingeschriebenJahr = value));
                content.AddComponentParameter(71, "ValueExpression", (Expression<Func<int?>>)(() => Hochschulstatistik.AndereHochschuleEingeschriebenJahr));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            // Shown only for Deutschland. RadioGroupHasChangeErsteinschreibungAusland keeps these
            // values consistent: seeded when switching to Deutschland, nulled when switching to
            // Ausland.
            if (!Hochschulstatistik.IsAusland)
            {
                builder.OpenElement(72, "div");
                builder.AddMarkupContent(73, "<label for=\"tbHochschulsemester\">Wie viele Hochschulsemester hast Du insgesamt abgeschlossen?</label>\r\n                    ");
                builder.OpenComponent<TelerikNumericTextBox<int?>>(74);
                builder.AddComponentParameter(75, "Id", "tbHochschulsemester");
                // Each count is limited to 0 through 100; the nullable type allows an empty box,
                // which the model receives as null.
                builder.AddComponentParameter(76, "Min", (int?)0);
                builder.AddComponentParameter(77, "Max", (int?)100);
                builder.AddComponentParameter(78, "Width", "90px");
                builder.AddComponentParameter(79, "Value", Hochschulstatistik.AndereHochschuleAnzahlHochschulsemester);
                builder.AddComponentParameter(80, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Hochschulstatistik.AndereHochschuleAnzahlHochschulsemester = value));
                builder.AddComponentParameter(81, "ValueExpression", (Expression<Func<int?>>)(() => Hochschulstatistik.AndereHochschuleAnzahlHochschulsemester));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(82, "\r\n                ");

                builder.OpenElement(83, "div");
                // The "Davon" labels describe these as parts of the total above, but no check here
                // compares them with it.
                builder.AddMarkupContent(84, "<label for=\"tbUrlaubssemester\">Davon wie viele Urlaubssemester?</label>\r\n                    ");
                builder.OpenComponent<TelerikNumericTextBox<int?>>(85);
                builder.AddComponentParameter(86, "Id", "tbUrlaubssemester");
                builder.AddComponentParameter(87, "Min", (int?)0);
                builder.AddComponentParameter(88, "Max", (int?)100);
                builder.AddComponentParameter(89, "Width", "90px");
                builder.AddComponentParameter(90, "Value", Hochschulstatistik.AndereHochschuleAnzahlUrlaubssemester);
                builder.AddComponentParameter(91, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Hochschulstatistik.AndereHochschuleAnzahlUrlaubssemester = value));
                builder.AddComponentParameter(92, "ValueExpression", (Expression<Func<int?>>)(() => Hochschulstatistik.AndereHochschuleAnzahlUrlaubssemester));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(93, "\r\n                ");

                builder.OpenElement(94, "div");
                builder.AddMarkupContent(95, "<label for=\"tbPraxissemester\">Davon wie viele Praxissemester?</label>\r\n                    ");
                builder.OpenComponent<TelerikNumericTextBox<int?>>(96);
                builder.AddComponentParameter(97, "Id", "tbPraxissemester");
                builder.AddComponentParameter(98, "Min", (int?)0);
                builder.AddComponentParameter(99, "Max", (int?)100);
                builder.AddComponentParameter(100, "Width", "90px");
                builder.AddComponentParameter(101, "Value", Hochschulstatistik.AndereHochschuleAnzahlPraxissemester);
                builder.AddComponentParameter(102, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Hochschulstatistik.AndereHochschuleAnzahlPraxissemester = value));
                builder.AddComponentParameter(103, "ValueExpression", (Expression<Func<int?>>)(() => Hochschulstatistik.AndereHochschuleAnzahlPraxissemester));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Content of the second fieldset: a yes/no answer stored in IsZweitesStudium, followed,
        /// for Ja, by a count of interrupted semesters and a reason dropdown.
        /// </summary>
        private void BuildGleicherStudiengang(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikRadioGroup<KeyValuePair<string, bool>, bool>>(113);
            builder.AddComponentParameter(114, "Data", RadioJaNein);
            builder.AddComponentParameter(115, "TextField", "Key");
            builder.AddComponentParameter(116, "ValueField", "Value");
            builder.AddComponentParameter(117, "Layout", RadioGroupLayout.Horizontal);
            // Resets the interruption answers on every flip, so a Nein never leaves an old count
            // or reason on the model.
            builder.AddComponentParameter(118, "OnChange", EventCallback.Factory.Create<object>(this, RadioGroupHasChangeGleicherStudiengang));
            builder.AddComponentParameter(119, "Value", Hochschulstatistik.IsZweitesStudium);
            builder.AddComponentParameter(120, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Hochschulstatistik.IsZweitesStudium = value));
            builder.AddComponentParameter(121, "ValueExpression", (Expression<Func<bool>>)(() => Hochschulstatistik.IsZweitesStudium));
            builder.CloseComponent();

            // The follow-up inputs exist only while the answer is Ja.
            if (Hochschulstatistik.IsZweitesStudium)
            {
                builder.OpenElement(122, "div");
                builder.AddMarkupContent(123, "<label for=\"tbUnterbrechungssemester\">Wie viele Semester hast Du unterbrochen?</label>\r\n                    ");
                builder.OpenComponent<TelerikNumericTextBox<int?>>(124);
                builder.AddComponentParameter(125, "Id", "tbUnterbrechungssemester");
                builder.AddComponentParameter(126, "Min", (int?)0);
                builder.AddComponentParameter(127, "Max", (int?)100);
                builder.AddComponentParameter(128, "Width", "90px");
                builder.AddComponentParameter(129, "Value", Hochschulstatistik.AndereHochschuleAnzahlUnterbrechungssemester);
                builder.AddComponentParameter(130, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Hochschulstatistik.AndereHochschuleAnzahlUnterbrechungssemester = value));
                builder.AddComponentParameter(131, "ValueExpression", (Expression<Func<int?>>)(() => Hochschulstatistik.AndereHochschuleAnzahlUnterbrechungssemester));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(132, "\r\n                ");

                builder.OpenElement(133, "div");
                builder.AddMarkupContent(134, "<label for=\"cbUnterbrechungsarten\">Welchen Grund hatte Deine Studienunterbrechung?</label>\r\n                    ");
                // Uses a plain label instead of a floating label, matching the numeric box above
                // it.
                builder.OpenComponent<TelerikDropDownList<HochschulstatistikListBaseViewModel, string>>(135);
                builder.AddComponentParameter(136, "Id", "cbUnterbrechungsarten");
                builder.AddComponentParameter(137, "Data", Unterbrechungsarten);
                builder.AddComponentParameter(138, "TextField", "Name");
                builder.AddComponentParameter(139, "ValueField", "Name");
                builder.AddComponentParameter(140, "Value", Hochschulstatistik.EF026Wert);
                builder.AddComponentParameter(141, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF026Wert = value));
                builder.AddComponentParameter(142, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF026Wert));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Content of the Zweithörer fieldset: the location radio, the Zweithörer Abschluss
        /// cascade, Hochschule or Land depending on IsZweithoererAndereHochschuleAusland, and two
        /// free-text subjects.
        /// </summary>
        private void BuildZweithoerer(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(150, "<div>Bist Du an einer Hochschule in Deutschland oder im Ausland eingeschrieben?</div>\r\n        <hr>\r\n\r\n            ");
            builder.OpenComponent<TelerikRadioGroup<KeyValuePair<string, bool>, bool>>(151);
            builder.AddComponentParameter(152, "Data", RadioLand);
            // Switching location clears the Zweithörer Hochschule and Land answers before the
            // re-render.
            builder.AddComponentParameter(153, "OnChange", EventCallback.Factory.Create<object>(this, RadioGroupHasChangeZweithoererAusland));
            builder.AddComponentParameter(154, "TextField", "Key");
            builder.AddComponentParameter(155, "ValueField", "Value");
            builder.AddComponentParameter(156, "Layout", RadioGroupLayout.Horizontal);
            builder.AddComponentParameter(157, "Value", Hochschulstatistik.IsZweithoererAndereHochschuleAusland);
            builder.AddComponentParameter(158, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Hochschulstatistik.IsZweithoererAndereHochschuleAusland = value));
            builder.AddComponentParameter(159, "ValueExpression", (Expression<Func<bool>>)(() => Hochschulstatistik.IsZweithoererAndereHochschuleAusland));
            builder.CloseComponent();
            builder.AddMarkupContent(160, "\r\n\r\n            ");

            builder.OpenComponent<TelerikFloatingLabel>(161);
            builder.AddComponentParameter(162, "Text", "Angestrebte Abschlussart");
            builder.AddAttribute(163, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TelerikDropDownList<HochschulstatistikListAbschlussViewModel, string>>(164);
                // These three dropdowns bind to the Selected*Zweithoerer properties rather than to
                // the model, so their setters can refilter the lower levels and compose EF062Wert.
                content.AddComponentParameter(165, "Data", AvailableAbschlussartenZweithoerer);
                content.AddComponentParameter(166, "TextField", "Abschlussart");
                content.AddComponentParameter(167, "ValueField", "Abschlussart");
                content.AddComponentParameter(168, "Value", SelectedAbschlussartZweithoerer);
                content.AddComponentParameter(169, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAbschlussartZweithoerer = value));
                content.AddComponentParameter(170, "ValueExpression", (Expression<Func<string>>)(() => SelectedAbschlussartZweithoerer));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(171, "\r\n            ");

            builder.OpenComponent<TelerikFloatingLabel>(172);
            builder.AddComponentParameter(173, "Text", "Angestrebter Abschluss");
            builder.AddAttribute(174, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TelerikDropDownList<HochschulstatistikListAbschlussViewModel, string>>(175);
                content.AddComponentParameter(176, "Data", AvailableAbschluesseZweithoerer);
                // Enabled only once an Abschlussart is chosen; until then its Data list is empty
                // anyway.
                content.AddComponentParameter(177, "Enabled", !string.IsNullOrWhiteSpace(SelectedAbschlussartZweithoerer));
                content.AddComponentParameter(178, "TextField", "Abschluss");
                content.AddComponentParameter(179, "ValueField", "Abschluss");
                content.AddComponentParameter(180, "Value", SelectedAbschlussZweithoerer);
                content.AddComponentParameter(181, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAbschlussZweithoerer = value));
                content.AddComponentParameter(182, "ValueExpression", (Expression<Func<string>>)(() => SelectedAbschlussZweithoerer));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(183, "\r\n            ");

            builder.OpenComponent<TelerikFloatingLabel>(184);
            builder.AddComponentParameter(185, "Text", "Einschreibungsart");
            builder.AddAttribute(186, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TelerikDropDownList<HochschulstatistikListAbschlussViewModel, string>>(187);
                content.AddComponentParameter(188, "Data", AvailableAbschlussStudiumartenZweithoerer);
                // Requires both upper levels, mirroring the guard in the
                // SelectedAbschlussZweithoerer setter that builds its list.
                content.AddComponentParameter(189, "Enabled", !string.IsNullOrWhiteSpace(SelectedAbschlussartZweithoerer) && !string.IsNullOrWhiteSpace(SelectedAbschlussZweithoerer));
                content.AddComponentParameter(190, "TextField", "Studiumsart");
                content.AddComponentParameter(191, "ValueField", "Studiumsart");
                content.AddComponentParameter(192, "Value", SelectedEinschreibungsartZweithoerer);
                content.AddComponentParameter(193, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedEinschreibungsartZweithoerer = value));
                content.AddComponentParameter(194, "ValueExpression", (Expression<Func<string>>)(() => SelectedEinschreibungsartZweithoerer));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            // The flag's false value means Deutschland, so the Hochschule list is shown and
            // EF060Wert is filled; otherwise EF061Wert gets a country.
            if (!Hochschulstatistik.IsZweithoererAndereHochschuleAusland)
            {
                builder.OpenComponent<TelerikFloatingLabel>(195);
                builder.AddComponentParameter(196, "Text", "Hochschule");
                builder.AddAttribute(197, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<TelerikDropDownList<HochschulstatistikListHochschuleViewModel, string>>(198);
                    content.AddComponentParameter(199, "Data", Hochschulen);
                    content.AddComponentParameter(200, "TextField", "Hochschulname");
                    content.AddComponentParameter(201, "ValueField", "Hochschulname");
                    content.AddComponentParameter(202, "ScrollMode", DropDownScrollMode.Virtual);
                    content.AddComponentParameter(203, "Filterable", true);
                    content.AddComponentParameter(204, "ItemHeight", 30m);
                    content.AddComponentParameter(205, "PageSize", 20);
                    content.AddComponentParameter(206, "FilterOperator", StringFilterOperator.Contains);
                    content.AddComponentParameter(207, "Value", Hochschulstatistik.EF060Wert);
                    content.AddComponentParameter(208, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF060Wert = value));
                    content.AddComponentParameter(209, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF060Wert));
                    content.AddComponentParameter(210, "DropDownListSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<DropDownListPopupSettings>(211);
                        settings.AddComponentParameter(212, "Height", "250px");
                        settings.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<TelerikFloatingLabel>(213);
                builder.AddComponentParameter(214, "Text", "Land");
                builder.AddAttribute(215, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<TelerikDropDownList<HochschulstatistikListLandViewModel, string>>(216);
                    content.AddComponentParameter(217, "Data", Laender);
                    content.AddComponentParameter(218, "TextField", "Name");
                    content.AddComponentParameter(219, "ValueField", "Name");
                    content.AddComponentParameter(220, "ScrollMode", DropDownScrollMode.Virtual);
                    content.AddComponentParameter(221, "Filterable", true);
                    content.AddComponentParameter(222, "ItemHeight", 30m);
                    content.AddComponentParameter(223, "PageSize", 20);
                    content.AddComponentParameter(224, "FilterOperator", StringFilterOperator.Contains);
                    content.AddComponentParameter(225, "Value", Hochschulstatistik.EF061Wert);
                    content.AddComponentParameter(226, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF061Wert = value));
                    content.AddComponentParameter(227, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF061Wert));
                    content.AddComponentParameter(228, "DropDownListSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<DropDownListPopupSettings>(229);
                        settings.AddComponentParameter(230, "Height", "250px");
                        settings.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<TelerikFloatingLabel>(231);
            builder.AddComponentParameter(232, "Text", "1. Studienfach");
            builder.AddAttribute(233, "ChildContent", (RenderFragment)(content =>
            {
                // Free-text subject entry, whereas the previous-university section picks subjects
                // from Studienfaecher.
                content.OpenComponent<TelerikTextBox>(234);
                content.AddComponentParameter(235, "Value", Hochschulstatistik.EF063Wert);
                content.AddComponentParameter(236, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF063Wert = value));
                content.AddComponentParameter(237, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF063Wert));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(238, "\r\n\r\n            ");

            builder.OpenComponent<TelerikFloatingLabel>(239);
            builder.AddComponentParameter(240, "Text", "2. Studienfach");
            builder.AddAttribute(241, "ChildContent", (RenderFragment)(content =>
            {
                // Second free-text subject, stored in EF064Wert independently of the first.
                content.OpenComponent<TelerikTextBox>(242);
                content.AddComponentParameter(243, "Value", Hochschulstatistik.EF064Wert);
                content.AddComponentParameter(244, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF064Wert = value));
                content.AddComponentParameter(245, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF064Wert));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Content of the last fieldset. The early return after the yes/no group leaves only that
        /// group visible for Nein. The rest mirrors BuildZweithoerer, but it writes EF071Wert and
        /// EF072Wert, uses the main cascade ending in EF073Wert, and picks subjects from
        /// Studienfaecher.
        /// </summary>
        private void BuildVorherAndereHochschule(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikRadioGroup<KeyValuePair<string, bool>, bool>>(254);
            builder.AddComponentParameter(255, "Data", RadioJaNein);
            builder.AddComponentParameter(256, "TextField", "Key");
            builder.AddComponentParameter(257, "ValueField", "Value");
            builder.AddComponentParameter(258, "Layout", RadioGroupLayout.Horizontal);
            // This group needs only a re-render; its hidden answers are deliberately left on the
            // model.
            builder.AddComponentParameter(259, "OnChange", EventCallback.Factory.Create<object>(this, RadioGroupHasChange));
            builder.AddComponentParameter(260, "Value", Hochschulstatistik.IsVorherAndereHochschule);
            builder.AddComponentParameter(261, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Hochschulstatistik.IsVorherAndereHochschule = value));
            builder.AddComponentParameter(262, "ValueExpression", (Expression<Func<bool>>)(() => Hochschulstatistik.IsVorherAndereHochschule));
            builder.CloseComponent();

            // The frames after this point are not emitted, and Blazor's diff removes the
            // previously rendered ones by their sequence numbers.
            if (!Hochschulstatistik.IsVorherAndereHochschule)
                return;

            builder.OpenComponent<TelerikRadioGroup<KeyValuePair<string, bool>, bool>>(263);
            builder.AddComponentParameter(264, "Data", RadioLand);
            // Switching country clears EF071Wert and EF072Wert before the dependent dropdown is
            // swapped.
            builder.AddComponentParameter(265, "OnChange", EventCallback.Factory.Create<object>(this, RadioGroupHasChangeAndereHochschuleAusland));
            builder.AddComponentParameter(266, "TextField", "Key");
            builder.AddComponentParameter(267, "ValueField", "Value");
            builder.AddComponentParameter(268, "Layout", RadioGroupLayout.Horizontal);
            builder.AddComponentParameter(269, "Value", Hochschulstatistik.IsVorherAndereHochschuleAusland);
            builder.AddComponentParameter(270, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Hochschulstatistik.IsVorherAndereHochschuleAusland = value));
            builder.AddComponentParameter(271, "ValueExpression", (Expression<Func<bool>>)(() => Hochschulstatistik.IsVorherAndereHochschuleAusland));
            builder.CloseComponent();

            // False means Deutschland, so the Hochschule list is offered; true offers Laender.
            if (!Hochschulstatistik.IsVorherAndereHochschuleAusland)
            {
                builder.OpenComponent<TelerikFloatingLabel>(272);
                builder.AddComponentParameter(273, "Text", "Hochschule");
                builder.AddAttribute(274, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<TelerikDropDownList<HochschulstatistikListHochschuleViewModel, string>>(275);
                    content.AddComponentParameter(276, "Data", Hochschulen);
                    content.AddComponentParameter(277, "TextField", "Hochschulname");
                    content.AddComponentParameter(278, "ValueField", "Hochschulname");
                    content.AddComponentParameter(279, "ScrollMode", DropDownScrollMode.Virtual);
                    content.AddComponentParameter(280, "Filterable", true);
                    content.AddComponentParameter(281, "ItemHeight", 30m);
                    content.AddComponentParameter(282, "PageSize", 20);
                    content.AddComponentParameter(283, "FilterOperator", StringFilterOperator.Contains);
                    content.AddComponentParameter(284, "Value", Hochschulstatistik.EF071Wert);
                    content.AddComponentParameter(285, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF071Wert = value));
                    content.AddComponentParameter(286, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF071Wert));
                    content.AddComponentParameter(287, "DropDownListSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<DropDownListPopupSettings>(288);
                        settings.AddComponentParameter(289, "Height", "250px");
                        settings.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<TelerikFloatingLabel>(290);
                builder.AddComponentParameter(291, "Text", "Land");
                builder.AddAttribute(292, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<TelerikDropDownList<HochschulstatistikListLandViewModel, string>>(293);
                    content.AddComponentParameter(294, "Data", Laender);
                    content.AddComponentParameter(295, "TextField", "Name");
                    content.AddComponentParameter(296, "ValueField", "Name");
                    content.AddComponentParameter(297, "ScrollMode", DropDownScrollMode.Virtual);
                    content.AddComponentParameter(298, "Filterable", true);
                    content.AddComponentParameter(299, "ItemHeight", 30m);
                    content.AddComponentParameter(300, "PageSize", 20);
                    content.AddComponentParameter(301, "FilterOperator", StringFilterOperator.Contains);
                    content.AddComponentParameter(302, "Value", Hochschulstatistik.EF072Wert);
                    content.AddComponentParameter(303, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF072Wert = value));
                    content.AddComponentParameter(304, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF072Wert));
                    content.AddComponentParameter(305, "DropDownListSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<DropDownListPopupSettings>(306);
                        settings.AddComponentParameter(307, "Height", "250px");
                        settings.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<TelerikFloatingLabel>(308);
            builder.AddComponentParameter(309, "Text", "Angestrebte Abschlussart");
            builder.AddAttribute(310, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TelerikDropDownList<HochschulstatistikListAbschlussViewModel, string>>(311);
                // Shares its list instance with the Zweithörer top level but binds to
                // SelectedAbschlussart, so the two sections' choices remain independent.
                content.AddComponentParameter(312, "Data", AvailableAbschlussarten);
                content.AddComponentParameter(313, "TextField", "Abschlussart");
                content.AddComponentParameter(314, "ValueField", "Abschlussart");
                content.AddComponentParameter(315, "Value", SelectedAbschlussart);
                content.AddComponentParameter(316, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAbschlussart = value));
                content.AddComponentParameter(317, "ValueExpression", (Expression<Func<string>>)(() => SelectedAbschlussart));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(318, "\r\n            ");

            builder.OpenComponent<TelerikFloatingLabel>(319);
            builder.AddComponentParameter(320, "Text", "Angestrebter Abschluss");
            builder.AddAttribute(321, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TelerikDropDownList<HochschulstatistikListAbschlussViewModel, string>>(322);
                content.AddComponentParameter(323, "Data", AvailableAbschluesse);
                // Enabled only after an Abschlussart is chosen, the same rule as in the Zweithörer
                // section.
                content.AddComponentParameter(324, "Enabled", !string.IsNullOrWhiteSpace(SelectedAbschlussart));
                content.AddComponentParameter(325, "TextField", "Abschluss");
                content.AddComponentParameter(326, "ValueField", "Abschluss");
                content.AddComponentParameter(327, "Value", SelectedAbschluss);
                content.AddComponentParameter(328, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedAbschluss = value));
                content.AddComponentParameter(329, "ValueExpression", (Expression<Func<string>>)(() => SelectedAbschluss));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(330, "\r\n            ");

            builder.OpenComponent<TelerikFloatingLabel>(331);
            builder.AddComponentParameter(332, "Text", "Einschreibungsart");
            builder.AddAttribute(333, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TelerikDropDownList<HochschulstatistikListAbschlussViewModel, string>>(334);
                content.AddComponentParameter(335, "Data", AvailableAbschlussStudiumarten);
                // Needs both upper levels, mirroring the guard in the SelectedAbschluss setter.
                content.AddComponentParameter(336, "Enabled", !string.IsNullOrWhiteSpace(SelectedAbschlussart) && !string.IsNullOrWhiteSpace(SelectedAbschluss));
                content.AddComponentParameter(337, "TextField", "Studiumsart");
                content.AddComponentParameter(338, "ValueField", "Studiumsart");
                content.AddComponentParameter(339, "Value", SelectedEinschreibungsart);
                content.AddComponentParameter(340, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedEinschreibungsart = value));
                content.AddComponentParameter(341, "ValueExpression", (Expression<Func<string>>)(() => SelectedEinschreibungsart));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<TelerikFloatingLabel>(342);
            builder.AddComponentParameter(343, "Text", "1. Studienfach");
            builder.AddAttribute(344, "ChildContent", (RenderFragment)(content =>
            {
                // Both subject dropdowns draw from the same Studienfaecher list and are
                // independent of each other; each stores the chosen Name.
                content.OpenComponent<TelerikDropDownList<HochschulstatistikListStudienfachViewModel, string>>(345);
                content.AddComponentParameter(346, "Data", Studienfaecher);
                content.AddComponentParameter(347, "TextField", "Name");
                content.AddComponentParameter(348, "ValueField", "Name");
                content.AddComponentParameter(349, "ScrollMode", DropDownScrollMode.Virtual);
                content.AddComponentParameter(350, "Filterable", true);
                content.AddComponentParameter(351, "ItemHeight", 30m);
                content.AddComponentParameter(352, "PageSize", 20);
                content.AddComponentParameter(353, "FilterOperator", StringFilterOperator.Contains);
                content.AddComponentParameter(354, "Value", Hochschulstatistik.EF074Wert);
                content.AddComponentParameter(355, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF074Wert = value));
                content.AddComponentParameter(356, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF074Wert));
                content.AddComponentParameter(357, "DropDownListSettings", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListPopupSettings>(358);
                    settings.AddComponentParameter(359, "Height", "250px");
                    settings.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<TelerikFloatingLabel>(360);
            builder.AddComponentParameter(361, "Text", "2. Studienfach");
            builder.AddAttribute(362, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TelerikDropDownList<HochschulstatistikListStudienfachViewModel, string>>(363);
                content.AddComponentParameter(364, "Data", Studienfaecher);
                content.AddComponentParameter(365, "TextField", "Name");
                content.AddComponentParameter(366, "ValueField", "Name");
                content.AddComponentParameter(367, "ScrollMode", DropDownScrollMode.Virtual);
                content.AddComponentParameter(368, "Filterable", true);
                content.AddComponentParameter(369, "ItemHeight", 30m);
                content.AddComponentParameter(370, "PageSize", 20);
                content.AddComponentParameter(371, "FilterOperator", StringFilterOperator.Contains);
                // The second subject is written to EF075Wert, separately from the first subject in
                // EF074Wert.
                content.AddComponentParameter(372, "Value", Hochschulstatistik.EF075Wert);
                content.AddComponentParameter(373, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Hochschulstatistik.EF075Wert = value));
                content.AddComponentParameter(374, "ValueExpression", (Expression<Func<string>>)(() => Hochschulstatistik.EF075Wert));
                content.AddComponentParameter(375, "DropDownListSettings", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListPopupSettings>(376);
                    settings.AddComponentParameter(377, "Height", "250px");
                    settings.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
        #endregion
    }
}
