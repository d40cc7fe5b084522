/*
 * Checks both display modes of InfoBox. Alert types render a coloured alert div with an icon and
 * the HTML content. InfoIcon renders only a button that opens the content in a popover. The last
 * test places two InfoIcon boxes on one page and uses the recorded JS interop call to show that
 * each button anchors its own popover.
 */
using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Shared;

public class InfoBoxTests : CampusTestContext
{
    [Theory]
    [InlineData(A1TexteType.AlertInfo, "k-bg-info")]
    [InlineData(A1TexteType.AlertPrimary, "k-bg-primary")]
    [InlineData(A1TexteType.AlertWarning, "k-bg-warning")]
    public void Alert_is_coloured_by_type_with_icon_and_content(A1TexteType type, string background)
    {
        // The content is HTML markup, and the assertion below finds a real b element, so it is
        // rendered as markup rather than escaped text.
        var cut = Render<InfoBox>(p => p.Add(x => x.TexteType, type).Add(x => x.Content, "<b>Prüfung am Montag</b>"));

        var alert = cut.Find("div[role=alert]");
        Assert.Contains(background, alert.ClassList);
        Assert.Equal("Prüfung am Montag", alert.QuerySelector("b")!.TextContent);
        // All three alert types share the fa-circle-info icon and differ only in the background
        // class.
        Assert.Contains("fa-circle-info", alert.QuerySelector("i")!.ClassName);
    }

    [Fact]
    public void Info_icon_opens_the_content_on_click()
    {
        var cut = Render<InfoBox>(p => p.Add(x => x.TexteType, A1TexteType.InfoIcon)
            .Add(x => x.InfoIconText, "Hinweis").Add(x => x.Content, "<b>Prüfung am Montag</b>"));
        // In InfoIcon mode neither an alert nor the content exists until the button is clicked.
        Assert.Empty(cut.FindAll("div[role=alert]"));
        Assert.DoesNotContain("Prüfung am Montag", cut.Markup);

        cut.Find("[id^=infoTextButton]").Click();

        // The popover shows up after a later render, so the assertion is retried until it passes.
        cut.WaitForAssertion(() => Assert.Equal("Prüfung am Montag", cut.Find(".k-popover b").TextContent));
    }

    [Fact]
    public void Each_info_icon_on_a_page_anchors_its_own_popover()
    {
        var cut = Render(builder =>
        {
            foreach (var text in new[] { "Erster Hinweis", "Zweiter Hinweis" })
            {
                builder.OpenComponent<InfoBox>(0);
                builder.AddComponentParameter(1, nameof(InfoBox.TexteType), A1TexteType.InfoIcon);
                builder.AddComponentParameter(2, nameof(InfoBox.InfoIconText), text);
                builder.CloseComponent();
            }
        });

        cut.FindAll("[id^=infoTextButton]")[1].Click();

        // The second argument of the last positionPopover call is a selector string. Requiring it
        // to match exactly one element, the second box's text, shows that the two boxes do not
        // share an id.
        var anchor = (string)JSInterop.Invocations["telerikStandIn.positionPopover"].Last().Arguments[1]!;
        Assert.Equal("Zweiter Hinweis", Assert.Single(cut.FindAll(anchor)).TextContent);
    }
}
