/*
 * Checks that TelerikService hides grid columns named by a preset, by rendering a real TelerikGrid
 * of Zeile rows and reading back its header cells. Presets come either from the AppSettings
 * options or from an in-memory configuration; the configuration case passes null options. A third
 * test binds the example host's JSON file. Each test runs SetInitialGridStateAsync through
 * grid.InvokeAsync, so the grid state changes on the renderer's dispatcher before the headers are
 * read.
 */
using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Services;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Services;

public class TelerikServiceTests : CampusTestContext
{
    /// <summary>
    /// Row type for the grid. Every property defaults to an empty string.
    /// </summary>
    public class Zeile { public string Name { get; set; } = ""; public string Ort { get; set; } = ""; public string Plz { get; set; } = ""; }

    /// <summary>
    /// The same list builds the columns and is passed to the service as the field list, so both
    /// always name identical fields.
    /// </summary>
    private static readonly List<string> Fields = new() { "Name", "Ort", "Plz" };

    /// <summary>
    /// Renders a single data row, which lets a test check that the hidden column's value ("Köln")
    /// also leaves the body. The constant sequence numbers 0 and 1 inside the loop follow the usual
    /// RenderTreeBuilder pattern for repeated components.
    /// </summary>
    private IRenderedComponent<TelerikGrid<Zeile>> RenderGrid() => Render<TelerikGrid<Zeile>>(p => p
        .Add(x => x.Data, new List<Zeile> { new() { Name = "Muster", Ort = "Köln", Plz = "50667" } })
        .Add(x => x.GridColumns, (RenderFragment)(b =>
        {
            foreach (var field in Fields)
            {
                b.OpenComponent<GridColumn>(0);
                b.AddAttribute(1, nameof(GridColumn.Field), field);
                b.CloseComponent();
            }
        })));

    /// <summary>
    /// Hidden columns render no th element at all, so the trimmed header texts list only the
    /// visible fields, in their order.
    /// </summary>
    private static List<string> Headers(IRenderedComponent<TelerikGrid<Zeile>> grid) => grid.FindAll("thead th").Select(th => th.TextContent.Trim()).ToList();

    /// <summary>
    /// A null config becomes an empty collection. The null-forgiving operator lets a null preset
    /// list reach AppSettings unchanged.
    /// </summary>
    private static TelerikService Service(List<GridSettings>? fromOptions, Dictionary<string, string?>? config = null)
        => new(new ConfigurationBuilder().AddInMemoryCollection(config ?? new()).Build(), Options.Create(new AppSettings { GridSettingsList = fromOptions! }));

    [Fact]
    public async Task Hides_the_columns_the_preset_names()
    {
        var grid = RenderGrid();
        var service = Service(new() { new GridSettings { Name = "Teilnehmerliste", HiddenColumns = new() { "Ort" } } });

        await grid.InvokeAsync(() => service.SetInitialGridStateAsync(grid.Instance, Fields, "Teilnehmerliste"));

        Assert.Equal(new[] { "Name", "Plz" }, Headers(grid));
        Assert.DoesNotContain("Köln", grid.Find("tbody").TextContent);
    }

    [Theory]
    [InlineData("Andere", false, "Name,Ort,Plz")]       // no preset of that name
    [InlineData("OhneSpalten", false, "Name,Ort,Plz")]  // preset without hidden columns
    [InlineData("Teilnehmerliste", true, "Ort,Plz")]    // options without presets: the host's configuration is read
    public async Task Without_a_matching_preset_the_grid_stays_and_presets_also_come_from_configuration(string settingName, bool fromConfig, string expected)
    {
        var grid = RenderGrid();
        // The colon-separated keys are the standard configuration path for list index 0, so they
        // bind as one preset that hides Name. That leaves "Ort,Plz".
        var service = fromConfig
            ? Service(null, new() { ["AppSettings:GridSettingsList:0:Name"] = "Teilnehmerliste", ["AppSettings:GridSettingsList:0:HiddenColumns:0"] = "Name" })
            : Service(new() { new() { Name = "Teilnehmerliste", HiddenColumns = new() { "Name" } }, new() { Name = "OhneSpalten" } });

        await grid.InvokeAsync(() => service.SetInitialGridStateAsync(grid.Instance, Fields, settingName));

        Assert.Equal(expected, string.Join(",", Headers(grid)));
    }

    [Fact]
    public async Task The_example_hosts_settings_bind_their_presets()
    {
        // The JSON file is read from the test output directory. GetRequiredSection throws if the
        // file has no AppSettings section.
        var config = new ConfigurationBuilder().AddJsonFile(Path.Combine(AppContext.BaseDirectory, "example.appsettings.json")).Build();
        var service = new TelerikService(config, Options.Create(config.GetRequiredSection("AppSettings").Get<AppSettings>()!));
        var grid = RenderGrid();

        await grid.InvokeAsync(() => service.SetInitialGridStateAsync(grid.Instance, Fields, "Teilnehmerliste"));

        // All three headers remain, so the example file's preset under this name hides none of
        // Name, Ort or Plz.
        Assert.Equal("Name,Ort,Plz", string.Join(",", Headers(grid)));
    }
}
