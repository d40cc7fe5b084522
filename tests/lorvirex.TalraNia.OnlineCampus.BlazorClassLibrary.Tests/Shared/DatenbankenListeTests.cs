/*
 * Renders DatenbankenListe without data parameters and checks its fixed set of cards. Clicking a
 * tracked link must report a LinkClicked tracking event carrying the offer's name.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Shared;

public class DatenbankenListeTests : CampusTestContext
{
    [Fact]
    public void Shows_the_offers_and_a_tracked_link_raises_DatenbankClicked_with_the_name()
    {
        var clicked = new List<OCTrackingViewModel>();
        var cut = Render<DatenbankenListe>(p => p.Add(x => x.DatenbankClicked, (OCTrackingViewModel m) => clicked.Add(m)));
        // The seven cards come from the component itself, because the test supplies no data.
        Assert.Equal(7, cut.FindAll(".k-card").Count);

        // Takes the first anchor whose text is exactly the link phrase. Single then demands that
        // this click raised exactly one event.
        cut.FindAll("a").First(a => a.TextContent == "über diesen Link").Click();

        Assert.Equal((OCTrackingTypes.LinkClicked, "Statista"), (clicked.Single().EventTyp, clicked.Single().Value));
    }
}
