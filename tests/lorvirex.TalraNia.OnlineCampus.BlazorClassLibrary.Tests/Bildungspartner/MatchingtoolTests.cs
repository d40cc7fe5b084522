/*
 * Tests the Matchingtool grid of applicant search criteria, rendered with one saved criterion and
 * two selectable Studiengang entries. Adding goes through a popup with PLZ and Studiengang fields
 * and raises OnAddItem. Deleting asks through Dialogs first and raises OnDeleteItem only when the
 * answer is yes. While IsLoading is set, a skeleton replaces the grid.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Bildungspartner;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Bildungspartner;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Bildungspartner;

public class MatchingtoolTests : CampusTestContext
{
    /// <summary>
    /// The row shows the Studiengang title next to the PLZ, so the first test looks for both in the
    /// row text.
    /// </summary>
    private readonly List<BildungspartnerBewerberSucheViewModel> kriterien =
        [new() { Id = 7, Plz = "10115", STUDGANGKEY = "BWL", Studiengang = "Betriebswirtschaft" }];
    private readonly List<BildungspartnerAnmeldungStudiengang> studiengaenge =
        [new() { StudiengangKey = "BWL", Titel = "Betriebswirtschaft" }, new() { StudiengangKey = "INF", Titel = "Informatik" }];
    /// <summary>
    /// Tags each raised item with "add" or "delete" so one list covers both callbacks.
    /// </summary>
    private readonly List<(string Was, BildungspartnerBewerberSucheViewModel Item)> raised = new();

    private IRenderedComponent<Matchingtool> RenderTool(bool isLoading = false) => Render<Matchingtool>(p => p
        .Add(x => x.IsLoading, isLoading)
        .Add(x => x.BewerberSucheListe, kriterien)
        .Add(x => x.StudiengangListe, studiengaenge)
        .Add(x => x.OnAddItem, (BildungspartnerBewerberSucheViewModel i) => raised.Add(("add", i)))
        .Add(x => x.OnDeleteItem, (BildungspartnerBewerberSucheViewModel i) => raised.Add(("delete", i))));

    [Fact]
    public void Lists_the_criteria_and_adding_through_the_popup_raises_OnAddItem_with_Plz_and_Studiengang()
    {
        var cut = RenderTool();
        var zeile = cut.Find("tbody tr").TextContent;
        Assert.Contains("10115", zeile);
        Assert.Contains("Betriebswirtschaft", zeile);

        cut.Find("button.k-grid-add-command").Click();
        var popup = cut.Find(".k-grid-edit-window");
        Assert.Equal(new[] { "PLZ", "Studiengang" }, popup.QuerySelectorAll("label").Select(l => l.TextContent));
        cut.Find(".k-grid-edit-window input").Change("80331");
        // The select's values are StudiengangKey values, so choosing "INF" ends up in STUDGANGKEY.
        cut.Find(".k-grid-edit-window select").Change("INF");
        cut.Find(".k-grid-edit-window form").Submit();

        var (was, neu) = Assert.Single(raised);
        Assert.Equal(("add", "80331", "INF"), (was, neu.Plz, neu.STUDGANGKEY));
        // A successful submit closes the edit popup.
        Assert.Empty(cut.FindAll(".k-grid-edit-window"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Delete_raises_OnDeleteItem_with_the_row_only_when_confirmed(bool confirmed)
    {
        // Set before rendering: Answer is the reply the confirmation dialog gets. One dialog text
        // is expected whatever the answer.
        Dialogs.Answer = confirmed;
        var cut = RenderTool();

        cut.Find("button.k-grid-delete-command").Click();

        Assert.Single(Dialogs.Texts);
        if (confirmed)
            Assert.Equal(("delete", kriterien[0]), Assert.Single(raised));
        else
            Assert.Empty(raised);
    }

    [Fact]
    public void Shows_a_skeleton_instead_of_the_grid_while_loading()
    {
        // Loading state: skeleton elements are present and no grid table is rendered.
        var cut = RenderTool(isLoading: true);

        Assert.NotEmpty(cut.FindAll(".k-skeleton"));
        Assert.Empty(cut.FindAll("table.k-grid-table"));
    }
}
