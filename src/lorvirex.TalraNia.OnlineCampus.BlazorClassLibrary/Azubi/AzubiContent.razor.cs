/*
 * Picks one Azubi editor section and renders it, based on the Id of the supplied content template
 * item. BuildRenderTree maps Ids 0 through 5 to a child component: master data, activity fields,
 * training, work experience, postcode regions or files. It forwards only the matching subset of
 * this component's parameters to that child. The child does the editing, and its delete, update,
 * save and download actions go back to the parent through the EventCallback parameters passed
 * straight through. Only one child is rendered per pass, so switching the template item swaps the
 * whole section.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using System.Collections.Generic;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi
{
    public class AzubiContent : ComponentBase
    {
        [Parameter, EditorRequired]
        public AzubiViewModel Azubi { get; set; }

        [Parameter, EditorRequired]
        public ContentTemplateItem contentTemplateItem { get; set; }

        /// <summary>
        /// The list parameters start as empty lists, so a child receives an empty list rather than
        /// null if the parent never sets them; EditorRequired only raises a design-time warning and
        /// does not enforce a value.
        /// </summary>
        [Parameter, EditorRequired]
        public List<LandViewModel> Laender { get; set; } = new();

        [Parameter, EditorRequired]
        public List<KontaktartViewModel> KontaktArten { get; set; } = new();

        /// <summary>
        /// OnSave is forwarded only in the Id 0 case; the other sections report changes through
        /// their own Delete and Update callbacks instead.
        /// </summary>
        [Parameter, EditorRequired]
        public EventCallback<AzubiViewModel> OnSave { get; set; }

        [Parameter, EditorRequired]
        public List<AzubiTaetigkeitViewModel> AzubiTaetigkeiten { get; set; } = new();

        [Parameter, EditorRequired]
        public List<AzubiAusbildungViewModel> AzubiAusbildungen { get; set; } = new();

        [Parameter, EditorRequired]
        public List<AzubiJobArtViewModel> AzubiJobarten { get; set; } = new();

        [Parameter, EditorRequired]
        public List<AzubiPlzGebieteViewModel> AzubiPlzGebiete { get; set; } = new();

        [Parameter, EditorRequired]
        public List<AzubiUploadTypViewModel> AzubiUploadTypen { get; set; } = new();

        [Parameter, EditorRequired]
        public EventCallback<AzubiTaetigkeitDetailViewModel> DeleteTaetigkeit { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiTaetigkeitDetailViewModel> UpdateTaetigkeit { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiAusbildungDetailViewModel> DeleteAusbildung { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiAusbildungDetailViewModel> UpdateAusbildung { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiBerufserfahrungDetailViewModel> DeleteBerufserfahrung { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiBerufserfahrungDetailViewModel> UpdateBerufserfahrung { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiPlzGebieteDetailsViewModel> DeletePlzDetail { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiPlzGebieteDetailsViewModel> UpdatePlzDetail { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiUploadDetailViewModel> DeleteUploadDetail { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<AzubiUploadDetailViewModel> UpdateUploadDetail { get; set; }

        /// <summary>
        /// GenerateLebenslauf, UploadSaveUrl and DownloadFile are used only by the files section
        /// (Id 5); for every other Id they are accepted but ignored.
        /// </summary>
        [Parameter, EditorRequired]
        public EventCallback GenerateLebenslauf { get; set; }

        [Parameter, EditorRequired]
        public string UploadSaveUrl { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<int> DownloadFile { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // If contentTemplateItem is null, the null-conditional makes the value null and no
            // case matches. The same happens for any Id outside 0 to 5, and in both cases this
            // component renders nothing.
            switch (contentTemplateItem?.Id)
            {
                // This case names the child parameters with nameof, so a rename on AzubiStammdaten
                // is caught at compile time. It passes Azubi itself rather than reading its
                // members, so it does not dereference Azubi here.
                case 0:
                    builder.OpenComponent<AzubiStammdaten>(0);
                    builder.AddComponentParameter(1, nameof(AzubiStammdaten.Azubi), Azubi);
                    builder.AddComponentParameter(2, nameof(AzubiStammdaten.OnSave), OnSave);
                    builder.AddComponentParameter(3, nameof(AzubiStammdaten.Laender), Laender);
                    builder.AddComponentParameter(4, nameof(AzubiStammdaten.KontaktArten), KontaktArten);
                    builder.CloseComponent();
                    break;

                case 1:
                    builder.OpenComponent<AzubiTaetigkeitsfeld>(5);
                    // From here on the parameter names are string literals that must match the
                    // child's parameter property names exactly; a mismatch compiles but fails when
                    // Blazor sets the child's parameters. These cases also read members of Azubi,
                    // so Azubi must be non-null whenever Id is 1 to 5.
                    builder.AddComponentParameter(6, "AzubiId", Azubi.AzubiId);
                    builder.AddComponentParameter(7, "AzubiTaetigkeiten", AzubiTaetigkeiten);
                    builder.AddComponentParameter(8, "AzubiTaetigkeitenDetails", Azubi.TaetigkeitenDetails);
                    builder.AddComponentParameter(9, "DeleteTaetigkeit", DeleteTaetigkeit);
                    builder.AddComponentParameter(10, "UpdateTaetigkeit", UpdateTaetigkeit);
                    builder.CloseComponent();
                    break;

                case 2:
                    // The sequence numbers keep counting across cases (0 to 37) instead of
                    // restarting. Each literal stays fixed to its own line, which lets Blazor's
                    // diffing see that switching sections replaced the component rather than
                    // reusing it.
                    builder.OpenComponent<AzubiAusbildung>(11);
                    builder.AddComponentParameter(12, "AzubiAusbildungen", AzubiAusbildungen);
                    builder.AddComponentParameter(13, "AzubiAusbildungenDetails", Azubi.AusbildungenDetails);
                    builder.AddComponentParameter(14, "AzubiId", Azubi.AzubiId);
                    builder.AddComponentParameter(15, "DeleteAusbildung", DeleteAusbildung);
                    builder.AddComponentParameter(16, "UpdateAusbildung", UpdateAusbildung);
                    builder.CloseComponent();
                    break;

                case 3:
                    builder.OpenComponent<AzubiBerufserfahrung>(17);
                    builder.AddComponentParameter(18, "AzubiBerufserfahrungDetails", Azubi.BerufserfahrungDetails);
                    builder.AddComponentParameter(19, "AzubiId", Azubi.AzubiId);
                    builder.AddComponentParameter(20, "AzubiJobarten", AzubiJobarten);
                    builder.AddComponentParameter(21, "DeleteBerufserfahrung", DeleteBerufserfahrung);
                    builder.AddComponentParameter(22, "UpdateBerufserfahrung", UpdateBerufserfahrung);
                    builder.CloseComponent();
                    break;

                case 4:
                    builder.OpenComponent<AzubiRegion>(23);
                    builder.AddComponentParameter(24, "AzubiId", Azubi.AzubiId);
                    builder.AddComponentParameter(25, "AzubiPlzDetails", Azubi.PlzGebieteDetails);
                    builder.AddComponentParameter(26, "AzubiPlzGebiete", AzubiPlzGebiete);
                    builder.AddComponentParameter(27, "DeletePlzDetail", DeletePlzDetail);
                    builder.AddComponentParameter(28, "UpdatePlzDetail", UpdatePlzDetail);
                    builder.CloseComponent();
                    break;

                case 5:
                    // The files section gets the most inputs. For example, with Id 5 it receives
                    // the Azubi's upload details, the upload type list, the upload target URL and
                    // four callbacks, including DownloadFile, which carries an int argument.
                    builder.OpenComponent<AzubiDateien>(29);
                    builder.AddComponentParameter(30, "AzubiId", Azubi.AzubiId);
                    builder.AddComponentParameter(31, "AzubiUploadDetails", Azubi.UploadDetails);
                    builder.AddComponentParameter(32, "AzubiUploadTypen", AzubiUploadTypen);
                    builder.AddComponentParameter(33, "DeleteUploadDetail", DeleteUploadDetail);
                    builder.AddComponentParameter(34, "UpdateUploadDetail", UpdateUploadDetail);
                    builder.AddComponentParameter(35, "UploadSaveUrl", UploadSaveUrl);
                    builder.AddComponentParameter(36, "DownloadFile", DownloadFile);
                    builder.AddComponentParameter(37, "GenerateLebenslauf", GenerateLebenslauf);
                    builder.CloseComponent();
                    break;
            }
        }
    }
}
