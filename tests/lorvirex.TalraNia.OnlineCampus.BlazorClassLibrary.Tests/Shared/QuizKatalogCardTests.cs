/*
 * Checks QuizKatalogCard's two states. The normal card shows title, icon and question count and
 * raises OnClick when its role=button div is clicked. The skeleton state replaces all of this with
 * placeholders.
 */
using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Shared;

public class QuizKatalogCardTests : CampusTestContext
{
    [Fact]
    public void Shows_title_icon_and_count_and_a_click_raises_OnClick()
    {
        var clicks = 0;
        var cut = Render<QuizKatalogCard>(p => p
            .Add(x => x.Titel, "Marketing")
            .Add(x => x.IconCssClass, "fa-solid fa-bullhorn")
            .Add(x => x.Count, 12)
            .Add(x => x.OnClick, (object _) => clicks++));

        Assert.Contains("Marketing", cut.Find("div[role=button]").TextContent);
        // The count is rendered after the label, so 12 gives "Fragen 12".
        Assert.Equal("Fragen 12", cut.Find(".small.m-1").TextContent.Trim());
        Assert.Contains("fa-bullhorn", cut.Find("i").ClassName);

        cut.Find("div[role=button]").Click();
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void Skeleton_shows_placeholders_instead_of_the_title()
    {
        // Title and count are still passed, which shows that IsSkeleton suppresses them.
        var cut = Render<QuizKatalogCard>(p => p.Add(x => x.Titel, "Marketing").Add(x => x.IsSkeleton, true).Add(x => x.Count, 12));
        Assert.DoesNotContain("Marketing", cut.Markup);
        // The skeleton state has exactly three placeholder elements.
        Assert.Equal(3, cut.FindAll(".k-skeleton").Count);
    }
}
