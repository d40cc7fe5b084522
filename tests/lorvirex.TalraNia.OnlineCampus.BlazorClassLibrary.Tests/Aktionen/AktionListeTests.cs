/*
 * Renders the Aktion list with two entries and checks that each becomes a grid master row showing
 * its first date and headline. It then clicks the second row's button and expects OnRegistrieren
 * to receive that Aktion's id, after which no list rows remain.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Aktionen;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Aktionen;

public class AktionListeTests : CampusTestContext, IClassFixture<Backend>
{
    public AktionListeTests(Backend backend) => backend.AddClients(Services);

    [Fact]
    public void Lists_the_dates_and_raises_OnRegistrieren_with_the_chosen_Aktion()
    {
        var registriert = new List<int>();
        var cut = Render<AktionListe>(p => p
            .Add(x => x.Fachbereich, 1)
            .Add(x => x.FachbereichAktionen, new List<AktionTerminViewModel>
            {
                new() { IDAktion = 101, GetErstenTerminNoBreak = "15.01.2027 17:00 Uhr", PublishHeadline = "Infotag Online-Studium", PublishText = "Ablauf und Betreuung" },
                new() { IDAktion = 102, GetErstenTerminNoBreak = "05.02.2027 18:00 Uhr", PublishHeadline = "Schnuppervorlesung Informatik", PublishText = "Live dabei" },
            })
            .Add(x => x.OnRegistrieren, (int id) => registriert.Add(id)));

        var rows = cut.FindAll("tr.k-master-row");
        Assert.Equal(2, rows.Count);
        Assert.Contains("15.01.2027 17:00 Uhr", rows[0].TextContent);
        Assert.Contains("Infotag Online-Studium", rows[0].TextContent);
        Assert.Contains("05.02.2027 18:00 Uhr", rows[1].TextContent);

        // The click is on the second row, so the expected value is its IDAktion 102, not a row
        // index.
        rows[1].QuerySelector("button")!.Click();

        Assert.Equal([102], registriert);
        // After registering, the list is no longer rendered.
        Assert.Empty(cut.FindAll("tr.k-master-row"));
    }
}
