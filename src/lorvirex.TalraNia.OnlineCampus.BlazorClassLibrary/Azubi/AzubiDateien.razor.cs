/*
 * Code-behind for a Blazor component that lists an Azubi's uploaded files in a Telerik grid. Grid
 * create, update and delete commands change the local AzubiUploadDetails list, and updates and
 * deletes are passed to the parent through EventCallbacks. During a file upload, the grid's
 * current edit item supplies the request data. On success the file name is stored and
 * CloseEditorAndSave runs the update path and clears the grid's edit state. GenerateLebenslauf and
 * DownloadFile requests are only forwarded to the parent.
 */
namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi
{
    using Classes;
    using DomainLayer.Core.ViewModels.Azubis;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Telerik.Blazor.Components;
    using Telerik.SvgIcons;

    public partial class AzubiDateien
    {
        private Boolean isSmall { get; set; }
        [Parameter, EditorRequired] public Int32 AzubiId { get; set; }
        [Parameter, EditorRequired] public EventCallback<AzubiUploadDetailViewModel> DeleteUploadDetail { get; set; }
        [Parameter, EditorRequired] public EventCallback<AzubiUploadDetailViewModel> UpdateUploadDetail { get; set; }
        [Parameter, EditorRequired] public EventCallback GenerateLebenslauf { get; set; }
        [Parameter, EditorRequired] public EventCallback<Int32> DownloadFile { get; set; }
        [Parameter, EditorRequired] public String UploadSaveUrl { get; set; }
        public TelerikGrid<AzubiUploadDetailViewModel>? Grid { get; set; }
        [Parameter, EditorRequired] public List<AzubiUploadDetailViewModel> AzubiUploadDetails { get; set; } = [];
        [Parameter, EditorRequired] public List<AzubiUploadTypViewModel> AzubiUploadTypen { get; set; } = [];

        /// <summary>
        /// Acts only when the edited row already has an UploadId, so a new unsaved row stays open.
        /// It builds command args so the normal update logic runs, then clears EditItem and
        /// OriginalEditItem and writes the state back, which closes the edit row.
        /// </summary>
        private async Task CloseEditorAndSave()
        {
            var state = Grid?.GetState();
            if (state?.EditItem is not null)
            {
                var editItem = state.EditItem;

                if (editItem is not null)
                {
                    if (editItem.UploadId.HasValue)
                    {
                        var commandArgs = new GridCommandEventArgs();

                        commandArgs.Item = state.EditItem;
                        await UpdateUploadItem(commandArgs);

                        // reset the edit item to close the edit row
                        state.EditItem = null;
                        state.OriginalEditItem = null;
                        await Grid.SetStateAsync(state);
                    }
                }
            }
        }
        // Create
        private async Task CreateUploadItem(GridCommandEventArgs args)
        {
            // A row is added only when no row in the list lacks an UploadId, so while one unsaved
            // row exists a further create is dropped without notice.
            if (!AzubiUploadDetails.Any(a => !a.UploadId.HasValue))
            {
                if (args.Item is AzubiUploadDetailViewModel argsItem)
                {
                    AzubiUploadDetails.Add(argsItem);
                }
            }
        }
        private void AddUploadItem(GridCommandEventArgs args)
        {
            // Stamps the component's AzubiId on the new row so the upload request can send it
            // later.
            var upload = args.Item as AzubiUploadDetailViewModel;
            if(upload is not null)
            {
                upload.AzubiId = AzubiId;
            }
        }
        // Delete
        private async Task DeleteUploadItem(GridCommandEventArgs args)
        {
            if(args.Item is AzubiUploadDetailViewModel argsItem)
            {
                // The row is removed locally before the parent is notified.
                AzubiUploadDetails.Remove(argsItem);
                await DeleteUploadDetail.InvokeAsync(argsItem);
            }
        }
        // Update
        private async Task UpdateUploadItem(GridCommandEventArgs args)
        {
            if (args.Item is AzubiUploadDetailViewModel argsItem)
            {
                // SingleOrDefault throws if two rows share the same UploadId, including two rows
                // whose UploadId is null.
                var upload = AzubiUploadDetails.SingleOrDefault(i => i.UploadId == argsItem.UploadId);

                if (upload is not null)
                {
                    // With type and title both set, the parent is called only for an unsaved row
                    // or a changed field. For example, changing Titel from "A" to "B" notifies the
                    // parent, while an unchanged row cancels the command. Otherwise the values are
                    // only copied locally.
                    if (argsItem.UploadTypId is not null && argsItem.Titel is not null)
                    {
                        if (upload.UploadId is null || upload.UploadTypId != argsItem.UploadTypId || upload.Titel != argsItem.Titel || upload.FileName != argsItem.FileName)
                        {
                            // The parent is awaited before the local copy is made, so if the
                            // callback throws, the row keeps its old values.
                            await UpdateUploadDetail.InvokeAsync(argsItem);
                            upload.UploadTypId = argsItem.UploadTypId;
                            upload.Titel = argsItem.Titel;
                            upload.UploadId = argsItem.UploadId;
                            upload.FileName = argsItem.FileName;
                        }
                        else
                        {
                            args.IsCancelled = true;
                        }
                    }
                    else
                    {
                        upload.UploadTypId = argsItem.UploadTypId;
                        upload.Titel = argsItem.Titel;
                    }
                }
            }
        }

        private async Task OnUploadHandler(UploadEventArgs args)
        {
            var state = Grid?.GetState();

            if (state?.EditItem is not null)
            {
                var editItem = state.EditItem;

                if (editItem is not null)
                {
                    // Both keys are added only while a row is in edit mode; otherwise the request
                    // carries neither.
                    args.RequestData.Add("uploadid", editItem.UploadId);
                    args.RequestData.Add("azubiid", editItem.AzubiId);
                }
            }
        }
        private async Task OnSuccessHandler(UploadSuccessEventArgs args)
        {
            var state = Grid?.GetState();

            if (state?.EditItem is not null)
            {
                var editItem = state.EditItem;

                if (editItem is not null)
                {
                    // Only the first uploaded file's name is stored on the row.
                    editItem.FileName = args.Files[0].Name;
                }
            }

            // Does nothing when no row is being edited or the edited row has no UploadId.
            await CloseEditorAndSave();
        }
        private async Task GenerateLebenslaufHandler()
        {
            await GenerateLebenslauf.InvokeAsync();
        }
        private async Task DownloadFileHandler(Int32 uploadId)
        {
            await DownloadFile.InvokeAsync(uploadId);
        }
    }
}
