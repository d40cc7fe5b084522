/*
 * Code-behind for a Blazor form that edits the Azubi view model supplied by its parent. After the
 * first render it builds an EditContext around that model. It listens for field edits to track
 * unsaved changes. Save clears the change flag and hands the same model instance back through the
 * OnSave callback. Upload endpoints are built from the app's base URI.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http.Json;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi
{
    public partial class AzubiStammdaten
    {
        #region Parameters
        [Parameter]
        [EditorRequired]
        public AzubiViewModel Azubi { get; set; } = default!;

        [Parameter]
        [EditorRequired]
        public List<LandViewModel> Laender { get; set; } = new List<LandViewModel>();

        [Parameter]
        [EditorRequired]
        public List<KontaktartViewModel> KontaktArten { get; set; } = new List<KontaktartViewModel>();

        [Parameter]
        [EditorRequired]
        public EventCallback<AzubiViewModel> OnSave { get; set; } = default!;

        [Parameter]
        public bool isSmallDown { get; set; } = false;
        #endregion

        #region Data
        private EditContext EditContextAzubi { get; set; } = default!;
        private bool HasChanges { get; set; } = false;
        private bool IsSmall { get; set; } = false;
        /// <summary>
        /// NavigationManager.BaseUri ends with a slash, so these relative paths are joined without
        /// adding a separator.
        /// </summary>
        private string SaveUrl => ToAbsoluteUrl("api/upload/savebild");
        private string RemoveUrl => ToAbsoluteUrl("api/upload/removebild");
        #endregion
        #region Services
        [Inject]
        private NavigationManager navigationManager { get; set; } = default!;
        #endregion

        /// <summary>
        /// Entries carry the leading dot, matching the form of a file extension.
        /// </summary>
        private List<string> AllowedExtensions { get; set; } = new List<string>() { ".gif", ".jpg", ".png" };

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The context is built once, only on the first render and only when a model was
                // passed. Until then EditContextAzubi stays unset.
                if (Azubi != default)
                {
                    EditContextAzubi = new EditContext(Azubi);
                    EditContextAzubi.OnFieldChanged += EditContext_OnFieldChanged;
                    // Re-renders so that markup depending on the new EditContext can show.
                    await InvokeAsync(StateHasChanged);
                }
            }
        }
        private async Task OnSuccessHandler(UploadSuccessEventArgs e)
        {
        }

        public string ToAbsoluteUrl(string url)
        {
            return navigationManager.BaseUri + url;
        }

        private void EditContext_OnFieldChanged(object? sender, FieldChangedEventArgs e)
        {
            // Any field edit marks the form dirty, and it stays dirty until Save runs.
            HasChanges = true;
            StateHasChanged();
        }
        private async Task Save()
        {
            // Reset before the parent's handler is awaited. The parent receives the edited object
            // itself, not a copy.
            HasChanges = false;
            await OnSave.InvokeAsync(Azubi);
            await InvokeAsync(StateHasChanged);
        }
    }
}
