/*
 * Loads the lecturer profile returned by IDozentHttpClient after the first render and shows it as
 * a card, optionally followed by a grid of career entries. While isLoading is set, only the loader
 * is rendered. OnAfterRenderAsync fetches the profile, clears isLoading, and then either stores
 * the profile or shows an alert through the cascaded DialogFactory. It then requests a rerender.
 * OnStateInitHandler sorts the grid by DatumVon ascending when it first shows.
 */
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Dozenten;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.DataSource;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Dozenten;

public class DozentProfil : ComponentBase
{
    /// <summary>
    /// Supplied by an ancestor as a cascading value and used for the error alert, so it must be
    /// present when the load fails.
    /// </summary>
    [CascadingParameter] public DialogFactory Dialogs { get; set; }
    /// <summary>
    /// When false, rendering ends after the profile card and no grid is created.
    /// </summary>
    [Parameter] public bool ShowGrid { get; set; }
    #region Properties

    public List<DozentenViewModel> DozentenListe { get; set; }
    /// <summary>
    /// Set by the reference capture when the grid renders; it stays null while ShowGrid is false or
    /// loading is in progress.
    /// </summary>
    private TelerikGrid<DozentWerdegangViewModel> Grid { get; set; }
    #endregion
    #region Private Properties

    private DozentenViewModel? Profil { get; set; }
    /// <summary>
    /// Starts true so the first render shows only the loader. It is cleared once the request
    /// returns, on success or failure.
    /// </summary>
    private bool isLoading { get; set; } = true;
    #endregion
    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikLoaderContainer>(0);
        builder.AddComponentParameter(1, "Visible", isLoading);
        builder.AddComponentParameter(2, "Text", "Lade Profil");
        builder.AddComponentParameter(3, "OverlayThemeColor", "light");
        builder.CloseComponent();

        // Returning here skips the card and grid, so Profil is not read before it is loaded.
        if (isLoading)
        {
            return;
        }

        builder.OpenComponent<DozentItem>(4);
        builder.AddComponentParameter(5, "CardWidth", "100%");
        // Can be null when the request succeeded but returned no profile, or when it failed.
        builder.AddComponentParameter(6, "Dozent", Profil);
        builder.CloseComponent();

        if (!ShowGrid)
        {
            return;
        }

        builder.OpenComponent<TelerikGrid<DozentWerdegangViewModel>>(7);
        builder.AddComponentParameter(8, "Class", "pointer");
        // The null-conditional avoids dereferencing a null Profil and passes null as Data in that
        // case.
        builder.AddComponentParameter(9, "Data", Profil?.Werdegang);
        builder.AddComponentParameter(10, "PageSize", 30);
        builder.AddComponentParameter(11, "Sortable", true);
        builder.AddComponentParameter(12, "RowHeight", 60m);
        builder.AddComponentParameter(13, "ScrollMode", GridScrollMode.Virtual);
        builder.AddComponentParameter(14, "SelectionMode", GridSelectionMode.Single);
        builder.AddComponentParameter(15, "Resizable", true);
        builder.AddComponentParameter(16, "Reorderable", true);
        builder.AddComponentParameter(17, "OnStateInit",
            EventCallback.Factory.Create<GridStateEventArgs<DozentWerdegangViewModel>>(this, OnStateInitHandler));
        builder.AddComponentParameter(18, "NoDataTemplate", (RenderFragment)(noData =>
        {
            noData.OpenComponent<GridNoData>(19);
            noData.CloseComponent();
        }));
        builder.AddComponentParameter(20, "GridColumns", (RenderFragment)RenderWerdegangColumns);
        builder.AddComponentReferenceCapture(21, grid => Grid = (TelerikGrid<DozentWerdegangViewModel>)grid);
        builder.CloseComponent();
    }

    /// <summary>
    /// Each column gets its own block of sequence numbers, starting at 100, 110, 120 and 130.
    /// AddColumn uses up to four numbers after the start, so steps of ten keep the sequences unique
    /// and constant across renders.
    /// </summary>
    private static void RenderWerdegangColumns(RenderTreeBuilder columns)
    {
        AddColumn(columns, 100, "DatumVon", "Von", "150px", "{0:dd.MM.yyyy}");
        AddColumn(columns, 110, "DatumBis", "Bis", "150px", "{0:dd.MM.yyyy}");
        AddColumn(columns, 120, "Beschreibung", "Beschreibung", "250px", null);
        AddColumn(columns, 130, "WerdegangTyp", "", "100px", null);
    }

    /// <summary>
    /// Sequence numbers are offsets from the given start. For DatumVon at 100, the column is 100,
    /// Field 101, Title 102, Width 103 and DisplayFormat 104. When displayFormat is null that slot
    /// stays unused.
    /// </summary>
    private static void AddColumn(RenderTreeBuilder columns, int sequence, string field, string title, string width, string? displayFormat)
    {
        columns.OpenComponent<GridColumn>(sequence);
        columns.AddComponentParameter(sequence + 1, "Field", field);
        columns.AddComponentParameter(sequence + 2, "Title", title);
        columns.AddComponentParameter(sequence + 3, "Width", width);
        if (displayFormat != null)
        {
            columns.AddComponentParameter(sequence + 4, "DisplayFormat", displayFormat);
        }
        columns.CloseComponent();
    }
    #endregion
    #region Methods 

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Runs only after the first render, so the loader is already visible while the request
            // is pending.
            var (result, profil) = await dozentService.GetDozentProfilAsync();
            isLoading = false;
            // On success with a null profile nothing is stored, and the card later renders with a
            // null Dozent.
            if (result.IsSuccessStatusCode)
            {
                Profil = profil; 
                if (Profil != null)
                {
                    // Wraps the single profile in a new list.
                    DozentenListe = new();
                    DozentenListe.Add(Profil);
                    await InvokeAsync(StateHasChanged);
                }
            }
            else
            {
                await this.Dialogs.AlertAsync("Fehler bei der Datenverbindung", "Fehler");
            }
            // Requests a rerender on every path, so the cleared isLoading also takes effect after
            // an error.
            await InvokeAsync(StateHasChanged);
        }
    }

    private async Task OnStateInitHandler(GridStateEventArgs<DozentWerdegangViewModel> args)
    {
        var state = new GridState<DozentWerdegangViewModel>
        {
            SortDescriptors = new List<SortDescriptor>
            {
                new SortDescriptor { Member = "DatumVon", SortDirection = ListSortDirection.Ascending }
            }
        };

        // Assigning the state here sets the grid's initial sort before the data is first shown.
        args.GridState = state;
    }
    #endregion
    #region Services and Injections

    [Inject] private IDozentHttpClient dozentService { get; set; }
    #endregion
}
