/*
 * Checks the placeholder components used while data loads. Each renders the requested number of
 * items. After SetMediaQueries(cut, true), GridSkeleton and VideoListSkeleton render fewer items,
 * while AnsprechpartnerListSkeleton keeps its count. GridNoData carries a fixed tooltip.
 */
using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Shared;

public class SkeletonTests : CampusTestContext
{
    [Fact]
    public void GridSkeleton_shows_the_requested_rows_and_columns_and_fewer_on_small_screens()
    {
        // Asks for 8 rows of 4 skeleton cells each.
        var cut = Render<GridSkeleton>(p => p.Add(x => x.RowsCount, 8).Add(x => x.ColumnsCount, 4));
        Assert.Equal(8, cut.FindAll("tr").Count);
        Assert.All(cut.FindAll("tr"), tr => Assert.Equal(4, tr.QuerySelectorAll("td .k-skeleton").Length));

        SetMediaQueries(cut, true);

        // After the media change the grid has 5 rows of 2 cells, regardless of the 8 by 4
        // requested.
        Assert.Equal(5, cut.FindAll("tr").Count);
        Assert.All(cut.FindAll("tr"), tr => Assert.Equal(2, tr.QuerySelectorAll("td").Length));
    }

    [Fact]
    public void List_skeletons_show_the_requested_number_and_the_video_list_at_most_two_on_small_screens()
    {
        Assert.Equal(3, Render<AvatarListSkeleton>(p => p.Add(x => x.AnzahlItems, 3)).FindAll(".k-avatar").Count);

        var ansprechpartner = Render<AnsprechpartnerListSkeleton>(p => p.Add(x => x.AnzahlItems, 3));
        Assert.Equal(3, ansprechpartner.FindAll(".k-card").Count);
        SetMediaQueries(ansprechpartner, true);
        // The contact skeleton still shows all three items after the media change, now under
        // .contact elements.
        Assert.Equal(3, ansprechpartner.FindAll(".contact").Count);

        var videos = Render<VideoListSkeleton>(p => p.Add(x => x.AnzahlItems, 3));
        Assert.Equal(3, videos.FindAll(".k-card").Count);
        SetMediaQueries(videos, true);
        // With 3 requested, the video list drops to 2 after the media change.
        Assert.Equal(2, videos.FindAll(".k-card").Count);

        var noData = Render<GridNoData>();
        Assert.Equal("Daten werden noch geladen oder es sind keine Daten vorhanden", noData.Find("i.fa-circle-exclamation").GetAttribute("title"));
    }
}
