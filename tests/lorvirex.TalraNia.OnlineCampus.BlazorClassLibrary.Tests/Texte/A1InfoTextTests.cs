using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Texte;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Texte;

public class A1InfoTextTests : CampusTestContext, IClassFixture<Backend>
{
    public A1InfoTextTests(Backend backend) => backend.AddClients(Services);

    [Fact]
    public void Loads_the_text_of_the_key_from_the_backend_and_shows_it_as_alert()
    {
        var cut = Render<A1InfoText>(p => p
            .Add(x => x.TextKey, A1Texte.Keys.TeilnehmerCampusModulAbmeldung)
            .Add(x => x.TextType, A1TexteType.AlertInfo));

        cut.WaitForAssertion(() =>
            Assert.Contains("bis vier Wochen vor dem ersten Termin", cut.Find("div.alert.k-bg-info[role=alert]").TextContent));
    }
}
