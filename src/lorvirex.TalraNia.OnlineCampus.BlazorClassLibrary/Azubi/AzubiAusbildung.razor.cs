/*
 * Code-behind for a Blazor component that shows one trainee's training entries in a Telerik grid
 * and passes edits and deletions to the parent through event callbacks. The grid's command
 * handlers change the local detail list that the parent supplied, then invoke the matching
 * callback. CloseEditorAndSave commits an open edit through the same update path and then clears
 * the grid's edit state.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using Telerik.SvgIcons;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi;

public partial class AzubiAusbildung
{
    [Parameter, EditorRequired]
    public int AzubiId { get; set; }

    [Parameter, EditorRequired]
    public List<AzubiAusbildungDetailViewModel> AzubiAusbildungenDetails { get; set; } = new List<AzubiAusbildungDetailViewModel>();

    [Parameter, EditorRequired]
    public List<AzubiAusbildungViewModel> AzubiAusbildungen { get; set; } = new List<AzubiAusbildungViewModel>();

    [Parameter, EditorRequired]
    public EventCallback<AzubiAusbildungDetailViewModel> DeleteAusbildung { get; set; }

    [Parameter, EditorRequired]
    public EventCallback<AzubiAusbildungDetailViewModel> UpdateAusbildung { get; set; }

    /// <summary>
    /// Set from the markup; while it is null, CloseEditorAndSave does nothing.
    /// </summary>
    public TelerikGrid<AzubiAusbildungDetailViewModel>? Grid { get; set; } = null;

    private bool isSmall { get; set; }

    private async Task CloseEditorAndSave()
    {
        var state = Grid?.GetState();

        if (state?.EditItem != null)
        {
            if (state.EditItem is AzubiAusbildungDetailViewModel item)
            {
                // Only rows that already have an id are committed here; a new row with a null id
                // stays in edit mode.
                if (item.AusbildungId != null)
                {
                    var e = new GridCommandEventArgs() { Item = state.EditItem };
                    await UpdateAusbildungItem(e);

                    // Clearing both edit items and pushing the state back closes the grid's
                    // editor.
                    state.EditItem = null;
                    state.OriginalEditItem = null;
                    await Grid!.SetStateAsync(state);
                }
            }
        }
    }

    private async Task CreateAusbildungItem(GridCommandEventArgs args)
    {
        // At most one row with a null AusbildungId may exist, so a second pending new row is not
        // added.
        if (!AzubiAusbildungenDetails.Any(a => a.AusbildungId == null))
        {
            if (args.Item is AzubiAusbildungDetailViewModel item)
            {
                AzubiAusbildungenDetails.Add(item);
            }
        }
    }

    private void AddAusbildungItem(GridCommandEventArgs args)
    {

        if (args.Item is AzubiAusbildungDetailViewModel item)
        {
            // A new row gets the parent trainee's id before it is shown in the editor.
            item.AzubiId = AzubiId;
        }
    }


    private async Task DeleteAusbildungItem(GridCommandEventArgs args)
    {
        if (args.Item is AzubiAusbildungDetailViewModel item)
        {
            // The row leaves the local list before the parent is notified.
            AzubiAusbildungenDetails.Remove(item);
            await DeleteAusbildung.InvokeAsync(item);
        }
    }


    private async Task UpdateAusbildungItem(GridCommandEventArgs args)
    {

        if (args.Item is AzubiAusbildungDetailViewModel argsItem)
        {

            // Rows are matched by AusbildungId, and SingleOrDefault throws if two rows share one.
            var ausbildungDetail = AzubiAusbildungenDetails.SingleOrDefault(i => i.AusbildungId == argsItem.AusbildungId);

            if (ausbildungDetail != null)
            {
                // Only these four fields are compared, so a change to Von alone still triggers the
                // update.
                if (ausbildungDetail.AubArt != argsItem.AubArt ||
                    ausbildungDetail.AusbildungText != argsItem.AusbildungText ||
                    ausbildungDetail.Von != argsItem.Von ||
                    ausbildungDetail.Bis != argsItem.Bis)
                {

                    // The callback is awaited before the local row is overwritten, so the parent
                    // receives the edited item while the list still holds the old values.
                    await UpdateAusbildung.InvokeAsync(argsItem);

                    ausbildungDetail.AusbildungText = argsItem.AusbildungText;
                    ausbildungDetail.AubArt = argsItem.AubArt;
                    ausbildungDetail.Von = argsItem.Von;
                    ausbildungDetail.Bis = argsItem.Bis;
                    ausbildungDetail.AusbildungId = argsItem.AusbildungId;
                }
                else
                {
                    // abbrechen, da keine Änderungen vorliegen
                    args.IsCancelled = true;
                }
            }
        }
    }

}
