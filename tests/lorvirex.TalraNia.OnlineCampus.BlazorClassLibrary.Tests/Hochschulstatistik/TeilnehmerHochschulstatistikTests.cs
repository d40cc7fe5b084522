/*
 * Drives the Hochschulstatistik wizard as a participant would. RenderWizard binds a shared model
 * and short option lists. Waehle changes the nth select in the wizard. Gehe clicks a navigation
 * button and waits until the current-step label changes. The tests check that entries reach the
 * summary and the finish callback, that step 1 blocks while school data is missing, that the third
 * step appears only for Zweitstudium in both directions, and that the summary shows an empty
 * degree.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Hochschulstatistik;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Hochschulstatistik;

public class TeilnehmerHochschulstatistikTests : CampusTestContext
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets a fresh model. It can
    /// preset fields before rendering, and the wizard writes into the same object.
    /// </summary>
    private readonly HochschulstatistikTeilnehmerViewModel model = new();
    /// <summary>
    /// Set only by the two callbacks passed in RenderWizard, then read to see whether the component
    /// invoked them.
    /// </summary>
    private bool fertig, hinweisZweitstudium;

    /// <summary>
    /// Each list holds one or two entries, so the values the tests choose are known, e.g.
    /// Zweitstudium is Id 2 and Gymnasium carries PruefungID 1.
    /// </summary>
    private IRenderedComponent<TeilnehmerHochschulstatistik> RenderWizard() => Render<TeilnehmerHochschulstatistik>(p => p
        .Add(x => x.Hochschulstatistik, model)
        .Add(x => x.Einschreibungsarten, [new() { Id = 1, Name = "Erststudium" }, new() { Id = 2, Name = "Zweitstudium" }])
        .Add(x => x.Schularten, [new() { PruefungID = 1, PruefungName = "Abitur", Name = "Gymnasium" }])
        .Add(x => x.Schulorte, [new() { Name = "Berlin", Stadtart = "Kreisfreie Stadt" }])
        .Add(x => x.Laender, [new() { Id = 1, Name = "Österreich" }])
        .Add(x => x.Hochschulen, [new() { Hochschulname = "FU Berlin" }])
        .Add(x => x.Abschluesse, [new() { Abschlussart = "Bachelor", Abschluss = "B.A.", Studiumsart = "Erststudium" }])
        .Add(x => x.Semester, [new() { Id = 1, Name = "Wintersemester" }])
        .Add(x => x.Unterbrechungsarten, [new() { Id = 1, Name = "Krankheit" }])
        .Add(x => x.Notenliste, [new() { Id = 1, Name = "1,0" }])
        .Add(x => x.Ergebnisliste, [new() { Id = 1, Name = "bestanden" }])
        .Add(x => x.Studienfachliste, [new() { Name = "Informatik" }])
        .Add(x => x.ShowHinweisZeitstudium, () => hinweisZweitstudium = true)
        .Add(x => x.FinishedHochschulstatistik, () => fertig = true));

    /// <summary>
    /// The index counts selects across all rendered wizard steps in document order. It is tied to
    /// the markup: in step 1, the tests use 0–1 for Einschreibungsart and year, 2–3 for the
    /// Schulart pair and 4–5 for the Schulort pair.
    /// </summary>
    private static void Waehle(IRenderedComponent<TeilnehmerHochschulstatistik> cut, int select, string wert)
        => cut.FindAll(".k-wizard-step select")[select].Change(wert);

    private static string Schritt(IRenderedComponent<TeilnehmerHochschulstatistik> cut) => cut.Find(".k-step-current").TextContent;

    /// <summary>Clicks Weiter/Zurück and waits for the step; the step handlers yield before the wizard reads them.</summary>
    private static void Gehe(IRenderedComponent<TeilnehmerHochschulstatistik> cut, string button, string schritt)
    {
        cut.Find(button).Click();
        // Reading the label right after the click could still show the old step; WaitForAssertion
        // retries and fails the test on timeout.
        cut.WaitForAssertion(() => Assert.Equal(schritt, Schritt(cut)));
    }

    [Fact]
    public void Wizard_writes_the_entries_into_the_model_shows_them_in_the_summary_and_raises_Finished()
    {
        var cut = RenderWizard();
        // Fills all six selects of step 1, including the Schulart and Schulort pairs that step 1
        // requires before Weiter moves on.
        Waehle(cut, 0, "Erststudium");
        Waehle(cut, 1, "2015");
        Waehle(cut, 2, "1");
        Waehle(cut, 3, "Gymnasium");
        Waehle(cut, 4, "Kreisfreie Stadt");
        Waehle(cut, 5, "Berlin");
        Gehe(cut, "button.k-wizard-next", "Schritt 2");

        cut.Find("#tbHochschulsemester").Change("4");
        cut.Find("#tbUrlaubssemester").Change("1");
        cut.Find("#tbPraxissemester").Change("2");
        cut.FindAll("input[type=radio][value=True]")[1].Change("True"); // gleicher Studiengang: Ja
        cut.Find("#tbUnterbrechungssemester").Change("3");
        cut.Find("#cbUnterbrechungsarten").Change("Krankheit");
        // With Erststudium there is no third step, so Weiter from step 2 lands on the summary.
        Gehe(cut, "button.k-wizard-next", "Zusammenfassung");

        // Each value sits in the parent of a bold label, so the parent reads "Label: value".
        // Contains compares whole strings, so extra or missing spaces fail.
        var felder = cut.FindAll(".k-wizard-step b").Select(b => b.ParentElement!.TextContent).ToList();
        foreach (var erwartet in new[] { "Aktuelle Einschreibungsart: Erststudium", "Schultyp: Gymnasium", "Jahr des Erwerbs: 2015",
                     "Ort des Erwerbs: Berlin", "Anzahl der Semester: 4", "Anzahl der Urlaubssemester: 1", "Anzahl der Praxissemester: 2",
                     "Anzahl der Unterbrechungssemester: 3", "Art der Unterbrechung: Krankheit" })
            Assert.Contains(erwartet, felder);

        // Asserted without a wait, so the callback must have run by the time Click returns.
        cut.Find("button.k-wizard-done").Click();
        Assert.True(fertig);
    }

    /// <summary>
    /// The cases are neither pair, only Schultyp, and only Schulort; the first test covers the case
    /// with both.
    /// </summary>
    [Theory]
    [InlineData(false, false)]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void Step_1_stays_and_hints_at_a_missing_Schultyp_or_Schulort(bool schultyp, bool schulort)
    {
        var cut = RenderWizard();
        if (schultyp) { Waehle(cut, 2, "1"); Waehle(cut, 3, "Gymnasium"); }
        if (schulort) { Waehle(cut, 4, "Kreisfreie Stadt"); Waehle(cut, 5, "Berlin"); }

        // A plain click rather than Gehe: the step must not change, so there is nothing to wait
        // for.
        cut.Find("button.k-wizard-next").Click();

        // Each missing pair must show its own hint while the wizard stays on step 1.
        Assert.Equal("Schritt 1", Schritt(cut));
        Assert.Equal(!schultyp, cut.Markup.Contains("Bitte gebe eine Schulart an."));
        Assert.Equal(!schulort, cut.Markup.Contains("Bitte gebe einen Schulort an."));
    }

    [Theory]
    [InlineData("Zweitstudium", "Abgelegte Abschlussprüfungen")]
    [InlineData("Erststudium", "Schritt 2")]
    public void Step_3_is_shown_only_for_Zweitstudium_forwards_and_backwards(string einschreibung, string vorDerZusammenfassung)
    {
        (model.SelectedSchulabschlussEF118Wert, model.EF118Wert) = (1, "Gymnasium");
        (model.SelectedStadtartEF119Wert, model.EF119Wert) = ("Kreisfreie Stadt", "Berlin");
        // The model was preset with a valid school type and place so that step 1 lets the wizard
        // on; only the Einschreibungsart varies.
        var cut = RenderWizard();
        Waehle(cut, 0, einschreibung);
        // Choosing Zweitstudium must raise ShowHinweisZeitstudium at once, before any navigation;
        // Erststudium must not raise it.
        Assert.Equal(einschreibung == "Zweitstudium", hinweisZweitstudium);

        Gehe(cut, "button.k-wizard-next", "Schritt 2");
        if (einschreibung == "Zweitstudium")
            Gehe(cut, "button.k-wizard-next", "Abgelegte Abschlussprüfungen");
        Gehe(cut, "button.k-wizard-next", "Zusammenfassung");

        // Back from the summary must return to the third step for Zweitstudium and to step 2
        // otherwise.
        Gehe(cut, "button.k-wizard-previous", vorDerZusammenfassung);
    }

    [Fact]
    public void Summary_shows_a_previous_semester_whose_degree_was_left_empty()
    {
        // The summary is rendered alone, with EF073Wert set to an empty string.
        var cut = Render<HochschulstatistikZusammenfassung>(p => p
            .Add(x => x.Hochschulstatistik, new HochschulstatistikTeilnehmerViewModel { EF071Wert = "FU Berlin", EF073Wert = "" }));

        var felder = cut.FindAll("b").Select(b => b.ParentElement!.TextContent).ToList();
        Assert.Contains("Hochschule: FU Berlin", felder);
        // The label still renders, with nothing after the colon and its trailing space.
        Assert.Contains("Angestrebter Abschluss: ", felder);
    }
}
