/*
 * Shows a participant's status for one seminar unit as text in an info box, plus a toolbar whose
 * buttons let them register, cancel or release a booking. Texts are fetched once on initialization
 * into a key-to-text dictionary. Whenever parameters are set and both the unit and the settings
 * are present, Initialize recomputes the deadlines, the message and the visible button. The
 * buttons change nothing themselves: they hand the current unit to the parent through
 * OnVeranstaltungAnmelden or OnVeranstaltungAbmelden. A text key missing from the loaded texts is
 * replaced by a message that names the key.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using lorvirex.TalraNia.Models.Core.Settings;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.Models.Core.Enums;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Texte;
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;

public class AnAbMelden : ComponentBase
{
    [Parameter] [EditorRequired] public TeilnehmerSeminarEinheitViewModel? TeilnehmerSeminarEinheit { get; set; }
    [Parameter] [EditorRequired] public A1SettingsCollection? Settings { get; set; }

    [Parameter] public EventCallback<TeilnehmerSeminarEinheitViewModel> OnVeranstaltungAnmelden { get; set; }
    [Parameter] public EventCallback<TeilnehmerSeminarEinheitViewModel> OnVeranstaltungAbmelden { get; set; }
    /// <summary>
    /// Message shown in the info box; only Initialize assigns it.
    /// </summary>
    public string? Anmeldungstext { get; set; }
    /// <summary>
    /// Visibility flags for the three toolbar buttons; Initialize clears all three and then sets at
    /// most one.
    /// </summary>
    bool ShowAnmeldungButton { get; set; } = false;
    bool ShowAbmeldungButton { get; set; } = false;
    bool ShowBuchungFreigeben { get; set; } = false;

    /// <summary>
    /// Deadlines in days, overwritten by Initialize on every parameter update.
    /// </summary>
    public int AbmeldeFristInTagen { get; set; }
    public int AnmeldeFristInTagen { get; set; }
#region TextSet

    /// <summary>
    /// Keys requested from the text service; the expression body builds a new list on each access.
    /// </summary>
    private static List<string> RequiredTextKeys =>
    [
        "TeilnehmerCampus_Veranstaltung_AnAbmelden_Abgesagt",
        "TeilnehmerCampus_Veranstaltung_AnAbmelden_Angemeldet",
        "TeilnehmerCampus_Veranstaltung_AnAbmelden_AbmeldungNichtMehrMöglich",
        "TeilnehmerCampus_Veranstaltung_AnAbmelden_OnlineAbmeldungNichtMöglich",
        "TeilnehmerCampus_Veranstaltung_AnAbmelden_OnlineTutorium",
    ];
    [Inject] TexteHttpClient texteService { get; set; } = null!;
    [Inject] FontAwesomeIconClasses fontawesome { get; set; } = null!;
    /// <summary>
    /// Filled only when the text request succeeds; until then A1TexteDictionary is empty and every
    /// lookup in Initialize returns its key-naming fallback.
    /// </summary>
    public List<A1TexteViewModel> A1Texte { get; set; } = [];
    private Dictionary<string, string> A1TexteDictionary { get; set; } = [];
    #endregion

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders; all
    /// three buttons are always emitted and hidden through Visible rather than left out.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InfoBox>(0);
        builder.AddComponentParameter(1, "TexteType", A1TexteType.AlertPrimary);
        builder.AddAttribute(2, "Content", (RenderFragment)(content =>
        {
            content.AddContent(3, Anmeldungstext);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\r\n");
        builder.OpenComponent<TelerikToolBar>(5);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(toolbar =>
        {
            toolbar.OpenComponent<ToolBarButton>(7);
            toolbar.AddComponentParameter(8, "Visible", ShowAnmeldungButton);
            toolbar.AddComponentParameter(9, "Title", "Teilnahme an der Veranstaltung bestätigen.");
            // The lambda reads TeilnehmerSeminarEinheit at click time, so the parent receives the
            // unit that is current then.
            toolbar.AddComponentParameter(10, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => OnVeranstaltungAnmelden.InvokeAsync(TeilnehmerSeminarEinheit)));
            toolbar.AddComponentParameter(11, "Icon", fontawesome.AnmeldungTeilnehmer);
            toolbar.AddAttribute(12, "ChildContent", (RenderFragment)(button =>
            {
                button.AddContent(13, "Anmelden");
            }));
            toolbar.CloseComponent();
            toolbar.AddMarkupContent(14, "\r\n    ");
            toolbar.OpenComponent<ToolBarButton>(15);
            toolbar.AddComponentParameter(16, "Visible", ShowAbmeldungButton);
            toolbar.AddComponentParameter(17, "Title", "Teilnahme an der Veranstaltung absagen.");
            toolbar.AddComponentParameter(18, "Icon", fontawesome.Abgesagt);
            toolbar.AddComponentParameter(19, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => OnVeranstaltungAbmelden.InvokeAsync(TeilnehmerSeminarEinheit)));
            toolbar.AddAttribute(20, "ChildContent", (RenderFragment)(button =>
            {
                button.AddContent(21, "Abmelden");
            }));
            toolbar.CloseComponent();
            toolbar.AddMarkupContent(22, "\r\n    ");
            toolbar.OpenComponent<ToolBarButton>(23);
            toolbar.AddComponentParameter(24, "Visible", ShowBuchungFreigeben);
            toolbar.AddComponentParameter(25, "Icon", fontawesome.Abgesagt);
            toolbar.AddComponentParameter(26, "Title", "Wenn Du diese Buchung freigibst, kannst Du dieses Online-Tutorium erneut buchen.");
            // Raises the same Abmelden callback as the cancel button, so the parent receives both
            // actions the same way.
            toolbar.AddComponentParameter(27, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => OnVeranstaltungAbmelden.InvokeAsync(TeilnehmerSeminarEinheit)));
            toolbar.AddAttribute(28, "ChildContent", (RenderFragment)(button =>
            {
                button.AddContent(29, "Registrierung aufheben");
            }));
            toolbar.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Blazor awaits this before the first OnParametersSetAsync, so the dictionary is ready when
    /// Initialize first runs; a failed status or a null list leaves both collections empty.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        var (response, a1Texte) = await texteService.GetTexteFromTextKeyListAsync(RequiredTextKeys);

        if (response.IsSuccessStatusCode && a1Texte != null)
        {
            A1Texte = a1Texte;
            // Entries with a null key or text are dropped; a key returned twice would make
            // ToDictionary throw.
            A1TexteDictionary = a1Texte.Where(t => t.Text != null && t.TextKey != null).ToDictionary(t => t.TextKey ?? "", t => t.Text ?? "");
        }

    }
    protected override async Task OnParametersSetAsync()
    {
        // While either parameter is null, Initialize is skipped and the previous text and button
        // flags stay as they were.
        if (TeilnehmerSeminarEinheit != null && Settings != null)
        {
            await Task.Run(() => { Initialize(); });
        }
    }
    private void Initialize()
    {
        // A cancellation deadline applies only when IgnoreVeranstaltungsabsage and AZVW are both
        // false; each listed form then reads its own setting, while OnlineTutorium and every other
        // case get 0 days.
        AbmeldeFristInTagen = TeilnehmerSeminarEinheit switch
        {
        { IgnoreVeranstaltungsabsage: false, AZVW:false, SeminarForm: SeminarFormen.Pruefung } => Settings.MinFristAnmeldungPruefung,
        { IgnoreVeranstaltungsabsage: false, AZVW:false, SeminarForm: SeminarFormen.Klausur } => Settings.MinFristTageAbmeldungKlausur,
        { IgnoreVeranstaltungsabsage: false, AZVW:false, SeminarForm: SeminarFormen.Webinar } => Settings.MinFristTageAbmeldungWebinar,
        { IgnoreVeranstaltungsabsage: false, AZVW:false, SeminarForm: SeminarFormen.OnlineSeminar } => Settings.MinFristTageAbmeldungOnlineSeminar,
        { IgnoreVeranstaltungsabsage: false, AZVW:false, SeminarForm: SeminarFormen.Seminar } => Settings.MinFristTageAbmeldungSeminar,
        { IgnoreVeranstaltungsabsage: false, AZVW:false, SeminarForm: SeminarFormen.OnlineTutorium } => 0,
            _ => 0
        };

        // Zero for an OnlineTutorium with both flags false; otherwise the unit's own
        // AnmeldeFristInTagen, with the settings value only as fallback.
        AnmeldeFristInTagen = TeilnehmerSeminarEinheit switch
        {
        { IgnoreVeranstaltungsabsage: false, AZVW:false, SeminarForm: SeminarFormen.OnlineTutorium } => 0,
            _ => TeilnehmerSeminarEinheit?.AnmeldeFristInTagen ?? Settings.MinFristTageAnmeldungSeminar
        };
        // Cleared because Initialize runs on every parameter update; otherwise a button from an
        // earlier unit could stay visible.
        ShowAnmeldungButton = false;
        ShowAbmeldungButton = false;
        ShowBuchungFreigeben = false;
        // Only units starting after today get registration or cancellation handling; for earlier
        // units only the OnlineTutorium branch below can apply.
        if (TeilnehmerSeminarEinheit?.Von > DateTime.Today)
        {
            // A cancelled unit shows the cancelled text and no button, whatever its registration
            // state.
            if (TeilnehmerSeminarEinheit.Abgesagt)
            {
                Anmeldungstext =
                    A1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_AnAbmelden_Abgesagt",
                        "\"TeilnehmerCampus_Veranstaltung_AnAbmelden_Abgesagt\" nicht in A1-Texte hinterlegt.");
            }
            else if (TeilnehmerSeminarEinheit.Angemeldet || TeilnehmerSeminarEinheit.NurUnterlagen)
            {
                (string text, bool showAbmeldung) =
                    TeilnehmerSeminarEinheit switch
                    {
                        { SeminarForm: SeminarFormen.Klausur, IgnoreVeranstaltungsabsage: false, AZVW: false } when TeilnehmerSeminarEinheit.AnmeldeFristInTagen >= AbmeldeFristInTagen && TeilnehmerSeminarEinheit.Von >= DateTime.Today.AddDays(AbmeldeFristInTagen)
                            => ($"Abmeldefrist: {TeilnehmerSeminarEinheit.Von.AddDays(-AbmeldeFristInTagen):d}", true),
                        { SeminarForm: SeminarFormen.Klausur, IgnoreVeranstaltungsabsage: false, AZVW: false }
                            => (A1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_AnAbmelden_OnlineAbmeldungNichtMöglich", "\"TeilnehmerCampus_Veranstaltung_AnAbmelden_OnlineAbmeldungNichtMöglich\" nicht in A1-Texte hinterlegt."), false),
                        { SeminarForm: SeminarFormen.Pruefung, IgnoreVeranstaltungsabsage: false, AZVW: false }
                            => ($"Bei einer Nachprüfung ist eine Online-Abmeldung nicht möglich.", false),
                        { IgnoreVeranstaltungsabsage: false, AZVW: false }
                            when TeilnehmerSeminarEinheit.Von >= DateTime.Today.AddDays(AbmeldeFristInTagen)
                                 && (TeilnehmerSeminarEinheit.Angemeldet || TeilnehmerSeminarEinheit.NurUnterlagen)
                            => ($"Abmeldefrist: {TeilnehmerSeminarEinheit.Von.AddDays(-AbmeldeFristInTagen):d}", true),
                        _ when TeilnehmerSeminarEinheit.Angemeldet || TeilnehmerSeminarEinheit.NurUnterlagen => (A1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_AnAbmelden_AbmeldungNichtMehrMöglich", "\"TeilnehmerCampus_Veranstaltung_AnAbmelden_AbmeldungNichtMehrMöglich\" nicht in A1-Texte hinterlegt."), false),
                        _ => (A1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_AnAbmelden_Angemeldet", "\"TeilnehmerCampus_Veranstaltung_AnAbmelden_Angemeldet\" nicht in A1-Texte hinterlegt."), false)
                    };
                // Arms are tried in order. A Klausur with both flags false offers cancellation
                // only if its registration deadline is at least the cancellation deadline and the
                // start is far enough out; a Pruefung never does. Other forms offer it when Von is
                // at least today plus the deadline: with 14 days, today the 1st and Von the 20th,
                // 20th ≥ 15th, so the text gives a deadline of the 6th and the button shows. With
                // Von on the 10th, or either flag true, the "no longer possible" text appears
                // instead.
                Anmeldungstext = text;
                ShowAbmeldungButton = showAbmeldung;
            }
            else
            {
                // Registration opens MaxFristMonateAnmeldungSeminar months before the start; with
                // 6 months and a start on 10 September it opens on 10 March, and until then only
                // that date is shown.
                var freigabeFrist = TeilnehmerSeminarEinheit.Von.AddMonths(-Settings.MaxFristMonateAnmeldungSeminar);
                if (freigabeFrist >= DateTime.Now)
                {
                    Anmeldungstext = $"Eine Anmeldung ist erst ab {freigabeFrist:D} möglich.";
                }
                else if (TeilnehmerSeminarEinheit.Von > DateTime.Today.AddDays(AnmeldeFristInTagen))
                {
                    // The check above is strict: with a 7-day registration deadline, a unit
                    // starting exactly today plus 7 days gets the closing message stating 7 days
                    // instead of this button.
                    ShowAnmeldungButton = true;
                    Anmeldungstext = "Hiermit möchte ich mich zur Veranstaltung \"" +
                        TeilnehmerSeminarEinheit.Titel + "\" anmelden.";
                }
                else
                {
                    Anmeldungstext =
                        "Zu dieser Veranstaltung ist eine Anmeldung nicht mehr möglich. Die Frist zur Anmeldung beträgt " +
                        AnmeldeFristInTagen + " Tage.";
                }
            }
        }
        else if (TeilnehmerSeminarEinheit?.SeminarForm == SeminarFormen.OnlineTutorium &&
                 !TeilnehmerSeminarEinheit.IsModulFromSeminarBestanden)
        {
            // Reached for a unit starting today or earlier that is an OnlineTutorium whose module
            // is not passed.
            ShowBuchungFreigeben = true;
            Anmeldungstext = A1TexteDictionary.GetValueOrDefault("TeilnehmerCampus_Veranstaltung_AnAbmelden_OnlineTutorium", "\"TeilnehmerCampus_Veranstaltung_AnAbmelden_OnlineTutorium\" nicht in A1-Texte hinterlegt.");
        }
    }
}
