/*
 * Tests the lecturer profile components against HTTP clients from the Backend fixture.
 * DozentProfil loads the profile and shows it together with the career grid. When the client is
 * replaced by one whose handler always answers 500, the test expects a single connection error
 * alert and an empty grid. DozentItem is checked for rendering the function as plain text in
 * parentheses.
 */
using System.Net;
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Dozenten;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.Extensions.DependencyInjection;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Dozenten;

public class DozentProfilTests : CampusTestContext, IClassFixture<Backend>
{
    /// <summary>
    /// Loading runs asynchronously, so WaitForAssertion may retry for up to ten seconds.
    /// </summary>
    private static readonly TimeSpan Warten = TimeSpan.FromSeconds(10);

    public DozentProfilTests(Backend backend) => backend.AddClients(Services);

    [Fact]
    public void Loads_the_profile_from_the_backend_and_shows_it_with_the_career_grid()
    {
        var cut = Render<DozentProfil>(p => p.Add(x => x.ShowGrid, true));

        cut.WaitForAssertion(() => Assert.Contains("Dr. Anna Berger", cut.Find(".k-card-title").TextContent), Warten);
        Assert.Contains("Schwerpunkt Datenbanken", cut.Find(".k-card-body").TextContent);
        var rows = cut.FindAll("tr.k-master-row");
        Assert.Equal(3, rows.Count);
        Assert.Contains("01.10.2004", rows[0].TextContent);
        Assert.Contains("Studium der Wirtschaftsinformatik", rows[0].TextContent);
        Assert.Contains("Dozentin im Online-Campus", rows[2].TextContent);
        Assert.Empty(Dialogs.Texts);
    }

    [Fact]
    public void Shows_an_alert_when_the_backend_fails()
    {
        // Registered after the fixture's clients; when a single service is resolved, the last
        // registration wins, so this failing client is used.
        Services.AddSingleton<IDozentHttpClient>(new DozentHttpClient(
            new HttpClient(new Antwort500()) { BaseAddress = new Uri("http://backend/") }));

        var cut = Render<DozentProfil>(p => p.Add(x => x.ShowGrid, true));

        cut.WaitForAssertion(() => Assert.Equal(["Fehler bei der Datenverbindung"], Dialogs.Texts), Warten);
        // After the failure no grid rows are rendered.
        Assert.Empty(cut.FindAll("tr.k-master-row"));
    }

    [Fact]
    public void The_function_of_a_lecturer_is_shown_as_text()
    {
        var cut = Render<DozentItem>(p => p.Add(x => x.ShowFunktion, true)
            .Add(x => x.Dozent, new DozentenViewModel { VollerName = "Dr. Anna Berger", Funktion = "Tutorin <Statistik>" }));

        // The angle brackets come back as text content, so the function is written as text and not
        // as markup.
        Assert.Equal(" (Tutorin <Statistik>)", cut.Find(".k-card-title span.small").TextContent);
    }

    /// <summary>
    /// Every request gets status 500 without going over the network.
    /// </summary>
    private sealed class Antwort500 : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            => Task.FromResult(new HttpResponseMessage(HttpStatusCode.InternalServerError));
    }
}
