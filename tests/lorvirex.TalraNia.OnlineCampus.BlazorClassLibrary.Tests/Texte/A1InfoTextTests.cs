/*
 * Renders the A1InfoText component against a shared backend fixture and checks each display mode
 * for a text key: an alert with the loaded text, a chosen variant that falls back to the key's
 * first entry, empty output for an unknown key, and an info-icon popover that opens and closes.
 * Every test waits because the text arrives only after the first render.
 */
using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Texte;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Texte;

public class A1InfoTextTests : CampusTestContext, IClassFixture<Backend>
{
    /// <summary>
    /// Upper bound for every wait below.
    /// </summary>
    private static readonly TimeSpan Warten = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Registers the fixture's clients in this context's services before any rendering, so the
    /// component can load its texts from the backend.
    /// </summary>
    public A1InfoTextTests(Backend backend) => backend.AddClients(Services);

    [Fact]
    public void Loads_the_text_of_the_key_from_the_backend_and_shows_it_as_alert()
    {
        var cut = Render<A1InfoText>(p => p
            .Add(x => x.TextKey, A1Texte.Keys.TeilnehmerCampusModulAbmeldung)
            .Add(x => x.TextType, A1TexteType.AlertInfo));

        cut.WaitForAssertion(() =>
            Assert.Contains("bis vier Wochen vor dem ersten Termin", cut.Find("div.alert.k-bg-info[role=alert]").TextContent), Warten);
    }
    [Theory]
    [InlineData(2, "Bitte wende Dich für eine Abmeldung an den Studienbetrieb.")]
    [InlineData(9, "Eine Abmeldung vom Modul ist bis vier Wochen vor dem ersten Termin möglich.")]
    public void Shows_the_requested_variant_or_else_the_first_entry_of_the_key(int variante, string text)
    {
        var cut = Render<A1InfoText>(p => p
            .Add(x => x.TextKey, A1Texte.Keys.TeilnehmerCampusModulAbmeldung)
            .Add(x => x.Variante, variante)
            .Add(x => x.TextType, A1TexteType.AlertPrimary));

        // Variant 9 expects the same sentence as the first test, which is the key's first entry;
        // Trim allows an exact comparison of the whole text.
        cut.WaitForAssertion(() => Assert.Equal(text, cut.Find("div.alert.k-bg-primary[role=alert]").TextContent.Trim()), Warten);
    }

    [Theory]
    [InlineData(null)]
    [InlineData(2)]
    public void Shows_nothing_when_the_key_is_unknown(int? variante)
    {
        var cut = Render<A1InfoText>(p => p
            .Add(x => x.TextKey, "TeilnehmerCampus_Gibt_es_nicht")
            .Add(x => x.Variante, variante)
            .Add(x => x.TextType, A1TexteType.AlertInfo));

        // Waiting for a second render ensures that loading has finished; empty markup after the
        // first render alone would prove nothing.
        cut.WaitForState(() => cut.RenderCount > 1, Warten);
        Assert.Equal("", cut.Markup.Trim());
    }

    [Fact]
    public void Info_icon_opens_the_text_in_a_popover_and_closes_it()
    {
        var cut = Render<A1InfoText>(p => p
            .Add(x => x.TextKey, A1Texte.Keys.TeilnehmerCampusModulAbmeldung)
            .Add(x => x.Variante, 2)
            .Add(x => x.TextType, A1TexteType.InfoIcon));

        cut.WaitForElement("[id^=infoTextButton]", Warten);
        // Before the click the text is not rendered at all, neither as a popover nor as an alert.
        Assert.DoesNotContain("Studienbetrieb", cut.Markup);
        Assert.Empty(cut.FindAll("[role=alert]"));

        cut.Find("[id^=infoTextButton]").Click();
        cut.WaitForAssertion(() => Assert.Contains("an den Studienbetrieb", cut.Find(".k-popover").TextContent), Warten);

        // The popover's action button closes it.
        cut.Find(".k-popover-actions button").Click();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".k-popover")), Warten);
    }
}
