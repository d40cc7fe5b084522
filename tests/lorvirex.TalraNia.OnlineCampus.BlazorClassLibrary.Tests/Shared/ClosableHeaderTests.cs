/*
 * Renders ClosableHeader with a title, checks the text in its .fs-3 element, and clicks its button
 * to confirm that OnClose fires exactly once.
 */
using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Shared;

public class ClosableHeaderTests : CampusTestContext
{
    [Fact]
    public void Shows_the_title_and_the_X_raises_OnClose()
    {
        // Counts the callbacks so that the assertion below can require exactly one.
        var closed = 0;
        var cut = Render<ClosableHeader>(p => p.Add(x => x.Titel, "Modul Marketing").Add(x => x.OnClose, () => closed++));
        Assert.Equal("Modul Marketing", cut.Find(".fs-3").TextContent);

        cut.Find("button").Click();

        Assert.Equal(1, closed);
    }
}
