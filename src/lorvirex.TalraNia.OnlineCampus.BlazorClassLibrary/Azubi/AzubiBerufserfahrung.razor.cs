/*
 * Code-behind for a Blazor component that shows one Azubi's work-experience entries in a Telerik
 * grid and handles its add, create, update and delete commands. The parent supplies the entries,
 * the job types and two callbacks. Update and delete change the list in
 * AzubiBerufserfahrungDetails and notify the parent through those callbacks. Create only adds the
 * new row to the list. An update reaches the parent only when a field has changed.
 * CloseEditorAndSave reads the grid state to commit an open edit through the same update path.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi
{
    public partial class AzubiBerufserfahrung
    {
        [Parameter, EditorRequired]
        public int AzubiId { get; set; }

        [Parameter, EditorRequired]
        public List<AzubiBerufserfahrungDetailViewModel> AzubiBerufserfahrungDetails { get; set; } = new List<AzubiBerufserfahrungDetailViewModel>();
        
        [Parameter, EditorRequired]
        public List<AzubiJobArtViewModel> AzubiJobarten { get; set; } = new List<AzubiJobArtViewModel>();

        [Parameter, EditorRequired]
        public EventCallback<AzubiBerufserfahrungDetailViewModel> DeleteBerufserfahrung { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiBerufserfahrungDetailViewModel> UpdateBerufserfahrung { get; set; }

        /// <summary>
        /// Nullable, so CloseEditorAndSave reads its state through a null check.
        /// </summary>
        public TelerikGrid<AzubiBerufserfahrungDetailViewModel>? Grid { get; set; }
        private bool isSmall { get; set; }

        /// <summary>
        /// Only rows that already have a BerufserfahrungId are committed here. An unsaved new row,
        /// whose id is null, stays in edit mode.
        /// </summary>
        private async Task CloseEditorAndSave()
        {
            var state = Grid?.GetState();

            if (state?.EditItem != null)
            {
                var editModel = state.EditItem;
                if (editModel != null)
                {
                    if (editModel.BerufserfahrungId.HasValue)
                    {
                        GridCommandEventArgs args = new GridCommandEventArgs { Item = state.EditItem };
                        await UpdateBerufserfahrungItem(args);
                        // Clearing both edit items and writing the state back with SetStateAsync
                        // closes the grid's editor.
                        state.EditItem = null;
                        state.OriginalEditItem = null;
                        await Grid!.SetStateAsync(state);
                    }
                }
            }
        }

        private async Task CreateBerufserfahrungItem(GridCommandEventArgs args)
        {
            // A null BerufserfahrungId marks an entry not yet saved. The new row is added only
            // while no such entry exists, so at most one unsaved row is in the list.
            if (!AzubiBerufserfahrungDetails.Any(a => a.BerufserfahrungId == null))
            {
                if (args.Item is AzubiBerufserfahrungDetailViewModel azubiBerufserfahrungDetail)
                {
                    AzubiBerufserfahrungDetails!.Add(azubiBerufserfahrungDetail);
                }
            }
        }

        private void AddBerufserfahrungItem(GridCommandEventArgs args)
        {
            if (args.Item is AzubiBerufserfahrungDetailViewModel azubiBerufserfahrungDetail)
            {
                // Ties the new row to this Azubi before the user edits it.
                azubiBerufserfahrungDetail.AzubiId = AzubiId;
            }
        }

        private async Task DeleteBerufserfahrungItem(GridCommandEventArgs args)
        {
            if (args.Item is AzubiBerufserfahrungDetailViewModel azubiBerufserfahrungDetailItem)
            {
                // The entry leaves the local list before the parent is notified.
                AzubiBerufserfahrungDetails!.Remove(azubiBerufserfahrungDetailItem);
                await DeleteBerufserfahrung.InvokeAsync(azubiBerufserfahrungDetailItem);
            }
        }

        private async Task UpdateBerufserfahrungItem(GridCommandEventArgs args)
        {
            if (args.Item is AzubiBerufserfahrungDetailViewModel azubiBerufserfahrungDetail)
            {
                // SingleOrDefault throws if two entries share the id. The create guard keeps null
                // ids to one.
                var berufserfahrungDetail = AzubiBerufserfahrungDetails!.SingleOrDefault(i => i.BerufserfahrungId == azubiBerufserfahrungDetail.BerufserfahrungId);
                if (berufserfahrungDetail != null)
                {
                    // For example, if only Branche differs, the parent is called. If all five
                    // fields match, the edit is cancelled instead.
                    if (berufserfahrungDetail.JobArtId != azubiBerufserfahrungDetail.JobArtId ||
                        berufserfahrungDetail.Branche != azubiBerufserfahrungDetail.Branche ||
                        berufserfahrungDetail.Von != azubiBerufserfahrungDetail.Von ||
                        berufserfahrungDetail.Bis != azubiBerufserfahrungDetail.Bis ||
                        berufserfahrungDetail.Taetigkeit != azubiBerufserfahrungDetail.Taetigkeit)
                    {
                        // The parent is awaited before the listed entry is overwritten. If the
                        // callback throws, the list keeps its old values.
                        await UpdateBerufserfahrung.InvokeAsync(azubiBerufserfahrungDetail);

                        berufserfahrungDetail.Branche = azubiBerufserfahrungDetail.Branche;
                        berufserfahrungDetail.Taetigkeit = azubiBerufserfahrungDetail.Taetigkeit;
                        berufserfahrungDetail.JobArtId = azubiBerufserfahrungDetail.JobArtId;
                        berufserfahrungDetail.Von = azubiBerufserfahrungDetail.Von;
                        berufserfahrungDetail.Bis = azubiBerufserfahrungDetail.Bis;
                        berufserfahrungDetail.BerufserfahrungId = azubiBerufserfahrungDetail.BerufserfahrungId;
                    }
                    else
                    {
                        // Cancelling leaves the grid's row unchanged when nothing was edited.
                        args.IsCancelled = true;
                    }
                }
            }
        }

        private void OnMediaChange(bool matches)
        {
            // Holds the latest media-query result passed in by the caller.
            isSmall = matches;
        }
    }
}
