/*
 * Shows participant ratings passed in by the parent in a Telerik grid, tracks which rating was
 * picked together with a flag for showing its answers, and adjusts the grid's Excel export. Before
 * each export the first column gets a date format and three extra columns are appended.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using Microsoft.AspNetCore.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit
{
    public partial class TeilnehmerRatings : ComponentBase
    {
        [Parameter, EditorRequired]
        public List<TeilnehmerRatingViewModel> TeilnehmerRatingList { get; set; } = [];
        public Telerik.Blazor.Components.TelerikGrid<TeilnehmerRatingViewModel> Grid { get; set; } = default!;
        [Inject] FontAwesomeIconClasses fontawesome { get; set; } = default!;
        bool showAntworten { get; set; }
        TeilnehmerRatingViewModel currentRating { get; set; } = default!;
        /// <summary>
        /// Remembers the picked rating and raises showAntworten; within this class both fields are
        /// only set here.
        /// </summary>
        async Task ShowRatings(TeilnehmerRatingViewModel rating)
        {
            currentRating = rating;
            showAntworten = true;
        }
        async Task OnExcelBeforeExport(Telerik.Blazor.Components.GridBeforeExcelExportEventArgs args)
        {
            // Formats the first exported column as day.month.year, so the export must contain at
            // least one column.
            args.Columns[0].NumberFormat = "dd.MM.yyyy";

            var columnKey = new Telerik.Blazor.Components.Grid.GridExcelExportColumn()
            {
                Title = "Key",
                Field = "ForeignKey"
            };

            // Inserting at Count appends, so these three calls put Key, Titel and Kommentar after
            // the grid's own columns in that order.
            args.Columns.Insert(args.Columns.Count, columnKey);

            var columnTitel = new Telerik.Blazor.Components.Grid.GridExcelExportColumn()
            {
                Title = "Titel",
                Field = "Titel"
            };

            args.Columns.Insert(args.Columns.Count, columnTitel);

            var columnKommentar = new Telerik.Blazor.Components.Grid.GridExcelExportColumn()
             {
                 Title = "Kommentar",
                 Field = "Kommentar"
             };

            args.Columns.Insert(args.Columns.Count, columnKommentar);

            // Leaving IsCancelled false lets the export proceed with the changed columns.
            args.IsCancelled = false;
        }
    }
}
