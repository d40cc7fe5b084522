/*
 * Drives AktionAuswahlAnmeldung through bUnit against a Backend fixture. The two-row Aktion list
 * loads, Choose picks a row by its headline and waits for its heading, and then the test fills and
 * submits the form. Success is read from the fixture's Log and from the closing text in the
 * markup, and failure from the dialog texts of the base test context. One Backend serves every
 * test of this class, so its Log gathers the registrations of all of them, and each check only
 * looks for its own line with Contains.
 */
using System.Net;
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1AktionenWebApi;
using Microsoft.AspNetCore.Components;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Aktionen;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.Extensions.DependencyInjection;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Aktionen;

public class AktionAuswahlAnmeldungTests : CampusTestContext, IClassFixture<Backend>
{
    /// <summary>
    /// This is the limit for each WaitForAssertion, because the list load, the PLZ lookup and the
    /// submission all finish asynchronously.
    /// </summary>
    private static readonly TimeSpan Warten = TimeSpan.FromSeconds(10);

    private readonly Backend backend;

    public AktionAuswahlAnmeldungTests(Backend backend)
    {
        this.backend = backend;
        // Registers the fixture's HTTP clients for the component, and a test can still override
        // one of them before its first Render.
        backend.AddClients(Services);
    }

    private IRenderedComponent<AktionAuswahlAnmeldung> RenderAndChoose(string headline) => Choose(Render<AktionAuswahlAnmeldung>(), headline);

    private static IRenderedComponent<AktionAuswahlAnmeldung> Choose(IRenderedComponent<AktionAuswahlAnmeldung> cut, string headline)
    {
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("tr.k-master-row").Count), Warten);
        Assert.Contains("15.01.2027\u00a017:00\u00a0Uhr", cut.FindAll("tr.k-master-row")[0].TextContent);
        // Single throws unless exactly one row carries the headline, so changed backend data fails
        // here instead of clicking the wrong Aktion.
        cut.FindAll("tr.k-master-row").Single(r => r.TextContent.Contains(headline)).QuerySelector("button")!.Click();
        // The h3 showing the headline confirms that the list was replaced by the chosen Aktion's
        // view.
        cut.WaitForAssertion(() => Assert.Equal(headline, cut.Find("h3").TextContent), Warten);
        return cut;
    }

    [Fact]
    public void Chosen_Aktion_is_registered_at_the_backend_and_the_closing_text_shown()
    {
        var cut = RenderAndChoose("Infotag Online-Studium");

        cut.Find("select#Anrede").Change("Frau");
        cut.Find("#Vorname").Input("Lena");
        cut.Find("#Name").Input("Vogt");
        cut.Find("#mail").Input("lena.vogt@example.de");
        cut.Find("#land").Input("Deutschland");
        cut.Find("#plz").Change("10115");
        // Changing the PLZ to 10115 starts a lookup whose answer fills Ort with Berlin, and the
        // test waits for it before submitting.
        cut.WaitForAssertion(() => Assert.Equal("Berlin", cut.Find("#ort").GetAttribute("value")), Warten);
        cut.Find("#Option_2").Change(true);
        cut.Find("#Datenschutz").Change(true);
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Contains(
            "Lena Vogt <lena.vogt@example.de>, Aktion 101, Termin 1011", string.Join("\n", backend.Log)), Warten);
        cut.WaitForAssertion(() => Assert.Contains("Vielen Dank für Deine Anmeldung.", cut.Markup), Warten);
        // After a successful registration the form is removed from the markup.
        Assert.Empty(cut.FindAll("form"));
    }

    [Fact]
    public async Task Unknown_PLZ_leaves_Ort_as_typed()
    {
        var cut = RenderAndChoose("Infotag Online-Studium");
        cut.Find("#ort").Input("Teststadt");

        // Awaiting ChangeAsync lets the change handler, lookup included, run to its end, so the
        // next check needs no wait: 99999 finds no Ort, and Teststadt stays.
        await cut.Find("#plz").ChangeAsync(new ChangeEventArgs { Value = "99999" });

        Assert.Equal("Teststadt", cut.Find("#ort").GetAttribute("value"));
    }

    [Fact]
    public void Zurueck_shows_the_list_again_and_the_next_Aktion_starts_afresh()
    {
        var cut = RenderAndChoose("Infotag Online-Studium");

        cut.FindAll("button").Single(b => b.TextContent.Contains("Zurück zur Aktionsübersicht")).Click();

        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("tr.k-master-row").Count), Warten);
        Assert.Empty(cut.FindAll("form"));
        // Going back also clears the earlier closing text, so the next Aktion starts without it.
        Assert.DoesNotContain("Vielen Dank", cut.Markup);

        // the second Aktion asks for no address: its registration goes through without one
        Choose(cut, "Schnuppervorlesung Informatik");
        cut.Find("select#Anrede").Change("Herr");
        cut.Find("#Vorname").Input("Jonas");
        cut.Find("#Name").Input("Berg");
        cut.Find("#mail").Input("jonas.berg@example.de");
        cut.Find("input[type=radio][value='4']").Change(4);
        cut.Find("#Datenschutz").Change(true);
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Contains(
            "Jonas Berg <jonas.berg@example.de>, Aktion 102, Termin 1021", string.Join("\n", backend.Log)), Warten);
    }

    [Fact]
    public void A_registration_the_backend_rejects_keeps_the_form_and_says_so()
    {
        // Added after AddClients and before the first Render, this later registration is the one
        // the component resolves, so the component gets the failing client.
        Services.AddSingleton<IAktionenHttpClient>(new AktionenHttpClient(
            new HttpClient(new AnmeldungAbgelehnt(backend.Server.CreateHandler())) { BaseAddress = backend.Server.BaseAddress }));
        var cut = RenderAndChoose("Schnuppervorlesung Informatik");
        cut.Find("select#Anrede").Change("Herr");
        cut.Find("#Vorname").Input("Jonas");
        cut.Find("#Name").Input("Berg");
        cut.Find("#mail").Input("jonas.berg@example.de");
        cut.Find("#Datenschutz").Change(true);
        cut.Find("form").Submit();

        // The rejection shows exactly one dialog, with this text.
        cut.WaitForAssertion(() => Assert.Equal(
            ["Deine Anmeldung konnte nicht gespeichert werden. Bitte versuche es später noch einmal."], Dialogs.Texts), Warten);
        // The form stays for another try, and no success text appears.
        Assert.Single(cut.FindAll("form"));
        Assert.DoesNotContain("Danke!", cut.Markup);
    }

    private sealed class AnmeldungAbgelehnt(HttpMessageHandler backend) : DelegatingHandler(backend)
    {
        /// <summary>
        /// POST requests get a 500 without reaching the backend, and all other methods, such as
        /// loading the list, pass through to it.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            => request.Method == HttpMethod.Post
                ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.InternalServerError))
                : base.SendAsync(request, cancellationToken);
    }
}
