/*
 * Renders the form step for earlier degrees or finally failed exams as two parallel blocks, first
 * and second exam, that bind straight into the shared Hochschulstatistik view model. The render
 * tree is built in code from Telerik components through small helpers that each wrap one control
 * in its own region. Each block has a three-level cascade, Abschlussart then Abschluss then
 * Studiumsart, held in property setters. Each setter narrows the next list and clears the lower
 * picks, and the last one joins all three into EF091Wert or EF105Wert. OnInitializedAsync fills
 * the top lists and then replays any stored joined string through the same setters, top level
 * first.
 */
using System.Linq.Expressions;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Hochschulstatistik;

/// <summary>
/// Loads no data itself: every list it shows comes in through the parameters below, and every edit
/// is written back into Hochschulstatistik.
/// </summary>
public class HochschulstatistikStep3 : ComponentBase
{
    /// <summary>
    /// Must be set before initialization, because OnInitializedAsync reads EF091Wert and EF105Wert
    /// on it without a null check.
    /// </summary>
    [Parameter, EditorRequired] public HochschulstatistikTeilnehmerViewModel Hochschulstatistik { get; set; } = default!;
    [Parameter, EditorRequired] public List<HochschulstatistikListHochschuleViewModel> Hochschulen { get; set; } = default!;
    [Parameter, EditorRequired] public List<HochschulstatistikListLandViewModel> Laender { get; set; } = default!;
    [Parameter, EditorRequired] public List<HochschulstatistikListBaseViewModel> Unterbrechungsarten { get; set; } = default!;
    [Parameter, EditorRequired] public List<HochschulstatistikListBaseViewModel> Semester { get; set; } = default!;
    /// <summary>
    /// One flat table with Abschlussart, Abschluss and Studiumsart on each row, from which all six
    /// Available lists of both cascades are derived.
    /// </summary>
    [Parameter, EditorRequired] public List<HochschulstatistikListAbschlussViewModel> Abschluesse { get; set; } = default!;
    [Parameter, EditorRequired] public List<HochschulstatistikListBaseViewModel> Ergebnisse { get; set; } = default!;
    [Parameter, EditorRequired] public List<HochschulstatistikListBaseViewModel> Noten { get; set; } = default!;
    [Parameter, EditorRequired] public List<int> EinschreibungsJahre { get; set; } = default!;

    /// <summary>
    /// Key is the shown text and Value the bound bool, matching TextField "Key" and ValueField
    /// "Value" in AddRadioGroup. Here true means abroad, as in IsErstePruefungAusland. A new list
    /// is built on every read.
    /// </summary>
    List<KeyValuePair<string, bool>> RadioLand => new() {
        new("Deutschland", false), new("Ausland", true)
    };
    /// <summary>
    /// Bound to HasAbgeschlossenePruefungen. False is "Nein", which disables every field in the
    /// exam blocks.
    /// </summary>
    List<KeyValuePair<string, bool>> RadioJaNein => new() {
        new("Nein", false), new("Ja", true)
    };

    /// <summary>
    /// The two Abschlussarten lists are set once in OnInitializedAsync. The other four are replaced
    /// by the cascade setters whenever the level above them changes.
    /// </summary>
    List<HochschulstatistikListAbschlussViewModel> AvailableAbschlussarten { get; set; } = new();
    List<HochschulstatistikListAbschlussViewModel> AvailableAbschluesse { get; set; } = new();
    List<HochschulstatistikListAbschlussViewModel> AvailableAbschlussStudiumarten { get; set; } = new();
    List<HochschulstatistikListAbschlussViewModel> AvailableAbschlussartenZweitpruefung { get; set; } = new();
    List<HochschulstatistikListAbschlussViewModel> AvailableAbschluesseZweitpruefung { get; set; } = new();
    List<HochschulstatistikListAbschlussViewModel> AvailableAbschlussStudiumartenZweitpruefung { get; set; } = new();

    string? selectedAbschlussart;
    /// <summary>
    /// Example: with rows (A,X,S1), (A,X,S2), (A,Y,S1) and (B,Z,S1), choosing A leaves
    /// AvailableAbschluesse as X and Y. An empty or whitespace value, or a null Abschluesse, leaves
    /// the list empty.
    /// </summary>
    public string? SelectedAbschlussart
    {
        get => selectedAbschlussart;
        set
        {
            selectedAbschlussart = value;

            AvailableAbschluesse.Clear();

            if (!string.IsNullOrWhiteSpace(selectedAbschlussart) && Abschluesse is not null)
            {
                AvailableAbschluesse = Abschluesse
                .Where(s => s.Abschlussart == selectedAbschlussart)
                .DistinctBy(s => s.Abschluss)
                .ToList();
            }

            // Setting SelectedAbschluss to null runs its setter, which empties
            // AvailableAbschlussStudiumarten and nulls the Einschreibungsart, so EF091Wert becomes
            // null. This keeps an Abschluss from the previous Abschlussart out of the joined
            // value.
            SelectedAbschluss = null;
            SelectedEinschreibungsart = null;

            // Re-renders so the Prüfung and Einschreibungsart drop-downs pick up the new list and
            // their new enabled state.
            StateHasChanged();
        }
    }

    string? selectedAbschluss;
    public string? SelectedAbschluss
    {
        get => selectedAbschluss;
        set
        {
            selectedAbschluss = value;

            AvailableAbschlussStudiumarten.Clear();

            // Filters on both levels so rows from other Abschlussarten with the same Abschluss are
            // left out. Continuing the example, A with X yields S1 and S2, while A with Y yields
            // only S1.
            if (!string.IsNullOrWhiteSpace(selectedAbschluss) && !string.IsNullOrWhiteSpace(SelectedAbschlussart) && Abschluesse is not null)
            {
                AvailableAbschlussStudiumarten = Abschluesse
                .Where(s => s.Abschlussart == SelectedAbschlussart && s.Abschluss == selectedAbschluss)
                .DistinctBy(s => s.Studiumsart)
                .ToList();
            }

            SelectedEinschreibungsart = null;

            StateHasChanged();
        }
    }

    public string? selectedEinschreibungsart;
    /// <summary>
    /// This is the cascade's last level. It does not re-render itself; it only keeps EF091Wert in
    /// step with the three picks.
    /// </summary>
    public string? SelectedEinschreibungsart
    {
        get => selectedEinschreibungsart;
        set
        {
            selectedEinschreibungsart = value;
            // Joins with '~' only when all three picks are non-null, for example "A~X~S1";
            // otherwise EF091Wert is null. OnInitializedAsync splits on the same character, so the
            // round trip only holds if no value contains '~'.
            Hochschulstatistik.EF091Wert = SelectedAbschluss is not null && SelectedAbschlussart is not null && SelectedEinschreibungsart is not null ? $"{SelectedAbschlussart}~{SelectedAbschluss}~{SelectedEinschreibungsart}" : null;
        }
    }

    string? selectedAbschlussartZweitpruefung;
    /// <summary>
    /// Mirrors SelectedAbschlussart for the second exam, feeding AvailableAbschluesseZweitpruefung
    /// and clearing the lower second-exam picks.
    /// </summary>
    public string? SelectedAbschlussartZweitpruefung
    {
        get => selectedAbschlussartZweitpruefung;
        set
        {
            selectedAbschlussartZweitpruefung = value;

            AvailableAbschluesseZweitpruefung.Clear();

            if (!string.IsNullOrWhiteSpace(selectedAbschlussartZweitpruefung) && Abschluesse is not null)
            {
                AvailableAbschluesseZweitpruefung = Abschluesse
                .Where(s => s.Abschlussart == selectedAbschlussartZweitpruefung)
                .DistinctBy(s => s.Abschluss)
                .ToList();
            }

            SelectedAbschlussZweitpruefung = null;
            SelectedEinschreibungsartZweitpruefung = null;

            StateHasChanged();
        }
    }

    string? selectedAbschlussZweitpruefung;
    /// <summary>
    /// Mirrors SelectedAbschluss for the second exam, requiring the second-exam Abschlussart as
    /// well.
    /// </summary>
    public string? SelectedAbschlussZweitpruefung
    {
        get => selectedAbschlussZweitpruefung;
        set
        {
            selectedAbschlussZweitpruefung = value;

            AvailableAbschlussStudiumartenZweitpruefung.Clear();

            if (!string.IsNullOrWhiteSpace(selectedAbschlussZweitpruefung) && !string.IsNullOrWhiteSpace(SelectedAbschlussartZweitpruefung) && Abschluesse is not null)
            {
                AvailableAbschlussStudiumartenZweitpruefung = Abschluesse
                .Where(s => s.Abschlussart == SelectedAbschlussartZweitpruefung && s.Abschluss == selectedAbschlussZweitpruefung)
                .DistinctBy(s => s.Studiumsart)
                .ToList();
            }

            SelectedEinschreibungsartZweitpruefung = null;

            StateHasChanged();
        }
    }

    public string? selectedEinschreibungsartZweitpruefung;
    public string? SelectedEinschreibungsartZweitpruefung
    {
        get => selectedEinschreibungsartZweitpruefung;
        set
        {
            selectedEinschreibungsartZweitpruefung = value;
            // Same joining rule as EF091Wert, applied to the second exam's three picks.
            Hochschulstatistik.EF105Wert = SelectedAbschlussZweitpruefung is not null && SelectedAbschlussartZweitpruefung is not null && SelectedEinschreibungsartZweitpruefung is not null ? $"{SelectedAbschlussartZweitpruefung}~{SelectedAbschlussZweitpruefung}~{SelectedEinschreibungsartZweitpruefung}" : null;
        }
    }

    protected override Task OnInitializedAsync()
    {
        if (Abschluesse is not null)
        {
            // Grouping on Abschlussart yields one entry per distinct value, each a view model with
            // only Abschlussart set. The one list is then assigned to both exam blocks.
            var Abschlussarten = Abschluesse.GroupBy(s => s.Abschlussart).Select(x => new HochschulstatistikListAbschlussViewModel { Abschlussart = x.Key }).DistinctBy(s => s.Abschlussart).ToList();

            if (!AvailableAbschlussarten.Any())
            {
                AvailableAbschlussarten = Abschlussarten;
            }
            if (!AvailableAbschlussartenZweitpruefung.Any())
            {
                AvailableAbschlussartenZweitpruefung = Abschlussarten;
            }
        }

        // The order matters. Abschlussart goes first because its setter builds
        // AvailableAbschluesse and nulls the lower picks. Abschluss comes next to build the
        // Studiumsart list. Einschreibungsart comes last to rewrite EF091Wert, which the earlier
        // steps set to null. A stored value with fewer than three '~' parts throws on the index.
        if (!string.IsNullOrWhiteSpace(Hochschulstatistik.EF091Wert))
        {
            var items = Hochschulstatistik.EF091Wert.Split('~');
            SelectedAbschlussart = items[0];
            SelectedAbschluss = items[1];
            SelectedEinschreibungsart = items[2];
        }

        // Same replay for the second exam, writing EF105Wert back at the end.
        if (!string.IsNullOrWhiteSpace(Hochschulstatistik.EF105Wert))
        {
            var items = Hochschulstatistik.EF105Wert.Split('~');
            SelectedAbschlussartZweitpruefung = items[0];
            SelectedAbschlussZweitpruefung = items[1];
            SelectedEinschreibungsartZweitpruefung = items[2];
        }

        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Passed as OnChange to every radio group, so switching Ja/Nein or Deutschland/Ausland
    /// re-renders the enabled states and the Hochschule/Land swap.
    /// </summary>
    async Task RadioGroupHasChange()
    {
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Each frame keeps a fixed sequence number per position so the renderer can match frames
    /// between renders. The second fieldset hands BuildPruefungen to a vertical stack layout as its
    /// child content.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "fieldset");
        builder.AddAttribute(1, "class", "k-form-fieldset");
        builder.AddMarkupContent(2, "<legend class=\"k-form-legend\">Hast Du ein Studium in anderen Studiengängen erfolgreich abgeschlossen oder endgültig nicht bestanden?</legend>");
        builder.OpenElement(3, "div");
        // Passes null for enabled, so the Ja/Nein group never receives an Enabled parameter and
        // keeps the component default.
        AddRadioGroup(builder, 4, RadioJaNein, null, Hochschulstatistik.HasAbgeschlossenePruefungen,
            value => Hochschulstatistik.HasAbgeschlossenePruefungen = value, () => Hochschulstatistik.HasAbgeschlossenePruefungen);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(5, "fieldset");
        builder.AddAttribute(6, "class", "k-form-fieldset");
        builder.AddMarkupContent(7, "<legend class=\"k-form-legend\">Studienabschlüsse oder endgültig nicht bestandene Prüfungen</legend>");
        builder.OpenElement(8, "div");
        builder.OpenComponent<TelerikStackLayout>(9);
        builder.AddComponentParameter(10, "Orientation", StackLayoutOrientation.Vertical);
        builder.AddComponentParameter(11, "Spacing", "10px");
        builder.AddComponentParameter(12, "ChildContent", (RenderFragment)BuildPruefungen);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    void BuildPruefungen(RenderTreeBuilder builder)
    {
        // Read once per render. When it is false, every input below is disabled, but the values
        // already entered are kept, not cleared.
        var enabled = Hochschulstatistik.HasAbgeschlossenePruefungen;

        builder.AddMarkupContent(0, "<div>1. Prüfung<hr>Wurde der Abschluss in Deutschland oder im Ausland erlangt?<hr></div>");
        AddRadioGroup(builder, 1, RadioLand, enabled, Hochschulstatistik.IsErstePruefungAusland,
            value => Hochschulstatistik.IsErstePruefungAusland = value, () => Hochschulstatistik.IsErstePruefungAusland);
        // Domestic exams pick a Hochschule into EF089Wert, and those abroad pick a Land into
        // EF090Wert. The branches use sequences 2 and 3 so the renderer treats them as different
        // controls. The value of the hidden branch is not cleared.
        if (!Hochschulstatistik.IsErstePruefungAusland)
        {
            AddFloatingLabel(builder, 2, "Hochschule", content => AddDropDownList(content, 0, Hochschulen, "Hochschulname", enabled,
                Hochschulstatistik.EF089Wert, value => Hochschulstatistik.EF089Wert = value, () => Hochschulstatistik.EF089Wert, true));
        }
        else
        {
            AddFloatingLabel(builder, 3, "Land", content => AddDropDownList(content, 0, Laender, "Name", enabled,
                Hochschulstatistik.EF090Wert, value => Hochschulstatistik.EF090Wert = value, () => Hochschulstatistik.EF090Wert, true));
        }
        AddFloatingLabel(builder, 4, "Prüfungsart", content => AddDropDownList(content, 0, AvailableAbschlussarten, "Abschlussart", enabled,
            SelectedAbschlussart, value => SelectedAbschlussart = value, () => SelectedAbschlussart));
        // Enabled only after a Prüfungsart is chosen, and Einschreibungsart below it only after
        // both upper levels are set. This matches when each cascade list can be non-empty.
        AddFloatingLabel(builder, 5, "Prüfung", content => AddDropDownList(content, 0, AvailableAbschluesse, "Abschluss", enabled && !string.IsNullOrWhiteSpace(SelectedAbschlussart),
            SelectedAbschluss, value => SelectedAbschluss = value, () => SelectedAbschluss));
        AddFloatingLabel(builder, 6, "Einschreibungsart", content => AddDropDownList(content, 0, AvailableAbschlussStudiumarten, "Studiumsart", enabled && !string.IsNullOrWhiteSpace(SelectedAbschlussart) && !string.IsNullOrWhiteSpace(SelectedAbschluss),
            SelectedEinschreibungsart, value => SelectedEinschreibungsart = value, () => SelectedEinschreibungsart));
        AddFloatingLabel(builder, 7, "Prüfungsdatum", content => AddDatePicker(content, 0, enabled,
            Hochschulstatistik.PruefungsdatumErstePruefung, value => Hochschulstatistik.PruefungsdatumErstePruefung = value, () => Hochschulstatistik.PruefungsdatumErstePruefung));
        AddFloatingLabel(builder, 8, "Ergebnis", content => AddDropDownList(content, 0, Ergebnisse, "Name", enabled,
            Hochschulstatistik.EF097Wert, value => Hochschulstatistik.EF097Wert = value, () => Hochschulstatistik.EF097Wert));
        AddFloatingLabel(builder, 9, "Note", content => AddDropDownList(content, 0, Noten, "Name", enabled,
            Hochschulstatistik.EF098Wert, value => Hochschulstatistik.EF098Wert = value, () => Hochschulstatistik.EF098Wert));
        AddFloatingLabel(builder, 10, "1. Studienfach", content => AddTextBox(content, 0, enabled,
            Hochschulstatistik.EF092Wert, value => Hochschulstatistik.EF092Wert = value, () => Hochschulstatistik.EF092Wert));
        AddFloatingLabel(builder, 11, "2. Studienfach", content => AddTextBox(content, 0, enabled,
            Hochschulstatistik.EF093Wert, value => Hochschulstatistik.EF093Wert = value, () => Hochschulstatistik.EF093Wert));

        // The second exam mirrors the first, using sequences 12 to 23, the Zweitpruefung cascade
        // and the fields EF103 to EF112.
        builder.AddMarkupContent(12, "<div><br>2. Prüfung<hr>Wurde der Abschluss in Deutschland oder im Ausland erlangt?<hr></div>");
        AddRadioGroup(builder, 13, RadioLand, enabled, Hochschulstatistik.IsZweitePruefungAusland,
            value => Hochschulstatistik.IsZweitePruefungAusland = value, () => Hochschulstatistik.IsZweitePruefungAusland);
        if (!Hochschulstatistik.IsZweitePruefungAusland)
        {
            AddFloatingLabel(builder, 14, "Hochschule", content => AddDropDownList(content, 0, Hochschulen, "Hochschulname", enabled,
                Hochschulstatistik.EF103Wert, value => Hochschulstatistik.EF103Wert = value, () => Hochschulstatistik.EF103Wert, true));
        }
        else
        {
            AddFloatingLabel(builder, 15, "Land", content => AddDropDownList(content, 0, Laender, "Name", enabled,
                Hochschulstatistik.EF104Wert, value => Hochschulstatistik.EF104Wert = value, () => Hochschulstatistik.EF104Wert, true));
        }
        AddFloatingLabel(builder, 16, "Prüfungsart", content => AddDropDownList(content, 0, AvailableAbschlussartenZweitpruefung, "Abschlussart", enabled,
            SelectedAbschlussartZweitpruefung, value => SelectedAbschlussartZweitpruefung = value, () => SelectedAbschlussartZweitpruefung));
        AddFloatingLabel(builder, 17, "Prüfung", content => AddDropDownList(content, 0, AvailableAbschluesseZweitpruefung, "Abschluss", enabled && !string.IsNullOrWhiteSpace(SelectedAbschlussartZweitpruefung),
            SelectedAbschlussZweitpruefung, value => SelectedAbschlussZweitpruefung = value, () => SelectedAbschlussZweitpruefung));
        AddFloatingLabel(builder, 18, "Einschreibungsart", content => AddDropDownList(content, 0, AvailableAbschlussStudiumartenZweitpruefung, "Studiumsart", enabled && !string.IsNullOrWhiteSpace(SelectedAbschlussartZweitpruefung) && !string.IsNullOrWhiteSpace(SelectedAbschlussZweitpruefung),
            SelectedEinschreibungsartZweitpruefung, value => SelectedEinschreibungsartZweitpruefung = value, () => SelectedEinschreibungsartZweitpruefung));
        AddFloatingLabel(builder, 19, "Prüfungsdatum", content => AddDatePicker(content, 0, enabled,
            Hochschulstatistik.PruefungsdatumZweitePruefung, value => Hochschulstatistik.PruefungsdatumZweitePruefung = value, () => Hochschulstatistik.PruefungsdatumZweitePruefung));
        AddFloatingLabel(builder, 20, "Ergebnis", content => AddDropDownList(content, 0, Ergebnisse, "Name", enabled,
            Hochschulstatistik.EF111Wert, value => Hochschulstatistik.EF111Wert = value, () => Hochschulstatistik.EF111Wert));
        AddFloatingLabel(builder, 21, "Note", content => AddDropDownList(content, 0, Noten, "Name", enabled,
            Hochschulstatistik.EF112Wert, value => Hochschulstatistik.EF112Wert = value, () => Hochschulstatistik.EF112Wert));
        AddFloatingLabel(builder, 22, "1. Studienfach", content => AddTextBox(content, 0, enabled,
            Hochschulstatistik.EF106Wert, value => Hochschulstatistik.EF106Wert = value, () => Hochschulstatistik.EF106Wert));
        AddFloatingLabel(builder, 23, "2. Studienfach", content => AddTextBox(content, 0, enabled,
            Hochschulstatistik.EF107Wert, value => Hochschulstatistik.EF107Wert = value, () => Hochschulstatistik.EF107Wert));
    }

    /// <summary>
    /// Each helper opens a region at the caller's sequence, so its inner sequences can restart at 0
    /// without clashing with the caller's frames. A null enabled omits the parameter. ValueChanged
    /// writes through the given lambda, and ValueExpression supplies the bound member for
    /// validation.
    /// </summary>
    void AddRadioGroup(RenderTreeBuilder builder, int sequence, List<KeyValuePair<string, bool>> data, bool? enabled, bool value, Action<bool> valueChanged, Expression<Func<bool>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TelerikRadioGroup<KeyValuePair<string, bool>, bool>>(0);
        builder.AddComponentParameter(1, "Data", data);
        builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<object>(this, RadioGroupHasChange));
        builder.AddComponentParameter(3, "TextField", "Key");
        builder.AddComponentParameter(4, "ValueField", "Value");
        builder.AddComponentParameter(5, "Layout", RadioGroupLayout.Horizontal);
        if (enabled.HasValue)
        {
            builder.AddComponentParameter(6, "Enabled", enabled.Value);
        }
        builder.AddComponentParameter(7, "Value", value);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<bool>(this, valueChanged));
        builder.AddComponentParameter(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps a single control fragment in a floating label with the given caption.
    /// </summary>
    void AddFloatingLabel(RenderTreeBuilder builder, int sequence, string text, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TelerikFloatingLabel>(0);
        builder.AddComponentParameter(1, "Text", text);
        builder.AddComponentParameter(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Uses the same field for text and value, so the bound string is the shown text; choosing a
    /// Hochschule stores its Hochschulname. With virtualScrolling on, the list pages 20 items of
    /// 30px each, filters by "contains" and opens in a 250px popup. This is used for the
    /// Hochschulen and Laender lists.
    /// </summary>
    void AddDropDownList<TItem>(RenderTreeBuilder builder, int sequence, IEnumerable<TItem> data, string field, bool enabled, string? value, Action<string?> valueChanged, Expression<Func<string?>> valueExpression, bool virtualScrolling = false)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TelerikDropDownList<TItem, string>>(0);
        builder.AddComponentParameter(1, "Data", data);
        builder.AddComponentParameter(2, "TextField", field);
        builder.AddComponentParameter(3, "ValueField", field);
        // Sequences 4 to 8 are only emitted when virtual scrolling is on. Fixed numbers keep the
        // frames after them aligned either way.
        if (virtualScrolling)
        {
            builder.AddComponentParameter(4, "ScrollMode", DropDownScrollMode.Virtual);
            builder.AddComponentParameter(5, "Filterable", true);
            builder.AddComponentParameter(6, "ItemHeight", 30m);
            builder.AddComponentParameter(7, "PageSize", 20);
            builder.AddComponentParameter(8, "FilterOperator", StringFilterOperator.Contains);
        }
        builder.AddComponentParameter(9, "Enabled", enabled);
        builder.AddComponentParameter(10, "Value", value);
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        builder.AddComponentParameter(12, "ValueExpression", valueExpression);
        if (virtualScrolling)
        {
            builder.AddComponentParameter(13, "DropDownListSettings", (RenderFragment)(settings =>
            {
                settings.OpenComponent<DropDownListPopupSettings>(0);
                settings.AddComponentParameter(1, "Height", "250px");
                settings.CloseComponent();
            }));
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Binds a nullable DateTime, so an empty picker stores null in the exam date.
    /// </summary>
    void AddDatePicker(RenderTreeBuilder builder, int sequence, bool enabled, DateTime? value, Action<DateTime?> valueChanged, Expression<Func<DateTime?>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TelerikDatePicker<DateTime?>>(0);
        builder.AddComponentParameter(1, "Enabled", enabled);
        builder.AddComponentParameter(2, "Value", value);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, valueChanged));
        builder.AddComponentParameter(4, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Free-text input, used for the two Studienfach fields of each exam.
    /// </summary>
    void AddTextBox(RenderTreeBuilder builder, int sequence, bool enabled, string? value, Action<string?> valueChanged, Expression<Func<string?>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TelerikTextBox>(0);
        builder.AddComponentParameter(1, "Enabled", enabled);
        builder.AddComponentParameter(2, "Value", value);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        builder.AddComponentParameter(4, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
