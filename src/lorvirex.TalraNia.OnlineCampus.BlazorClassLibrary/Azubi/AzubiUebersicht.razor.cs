/*
 * Code-behind for a Blazor component that shows an overview of one Azubi record. The parent passes
 * the Azubi view model, the lookup lists, and callbacks for saving, updating and deleting each
 * kind of detail entry, which the markup raises. Each time parameters are set, the list of
 * sections is rebuilt with the current entry counts. A previously expanded section is then
 * re-pointed at the new item with the same Id, so the expansion survives the rebuild.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Azubis;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using Microsoft.AspNetCore.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Azubi;

public partial class AzubiUebersicht : ComponentBase
{
    [Parameter][EditorRequired] public AzubiViewModel Azubi { get; set; }
    /// <summary>
    /// Each detail type (Taetigkeit, Ausbildung, Berufserfahrung, PLZ area, upload) has its own
    /// update and delete callback pair, so the parent owns every change and this component holds no
    /// copy of the data.
    /// </summary>
    [Parameter][EditorRequired] public EventCallback<AzubiViewModel> OnSave { get; set; }
    [Parameter][EditorRequired] public EventCallback<AzubiTaetigkeitDetailViewModel> DeleteTaetigkeit { get; set; }
    [Parameter][EditorRequired] public EventCallback<AzubiTaetigkeitDetailViewModel> UpdateTaetigkeit { get; set; }
    
    [Parameter][EditorRequired] public EventCallback<AzubiAusbildungDetailViewModel> DeleteAusbildung { get; set; }
    [Parameter][EditorRequired] public EventCallback<AzubiAusbildungDetailViewModel> UpdateAusbildung { get; set; }
    
    [Parameter][EditorRequired] public EventCallback<AzubiBerufserfahrungDetailViewModel> DeleteBerufserfahrung  { get; set; }
    [Parameter][EditorRequired] public EventCallback<AzubiBerufserfahrungDetailViewModel> UpdateBerufserfahrung { get; set; }
    
    [Parameter][EditorRequired] public EventCallback<AzubiPlzGebieteDetailsViewModel> DeletePlzDetail { get; set; }
    [Parameter][EditorRequired] public EventCallback<AzubiPlzGebieteDetailsViewModel> UpdatePlzDetail { get; set; }
    
    [Parameter][EditorRequired] public EventCallback<AzubiUploadDetailViewModel> DeleteUploadDetail { get; set; }
    [Parameter][EditorRequired] public EventCallback<AzubiUploadDetailViewModel> UpdateUploadDetail { get; set; }

    [Parameter][EditorRequired] public EventCallback GenerateLebenslauf { get; set; }
    [Parameter][EditorRequired] public string UploadSaveUrl { get; set; }
    [Parameter][EditorRequired] public EventCallback<int> DownloadFile { get; set; }
    [Inject] FontAwesomeIconClasses fontAwesome { get; set; }
    
    [Parameter][EditorRequired] public List<AzubiTaetigkeitViewModel> AzubiTaetigkeiten { get; set; } = new();
    [Parameter][EditorRequired] public List<AzubiAusbildungViewModel> AzubiAusbildungen { get; set; } = new();
    [Parameter][EditorRequired] public List<AzubiJobArtViewModel> AzubiJobarten { get; set; } = new();
    [Parameter][EditorRequired] public List<AzubiPlzGebieteViewModel> AzubiPlzGebiete { get; set; } = new();
    [Parameter][EditorRequired] public List<AzubiUploadTypViewModel> AzubiUploadTypen { get; set; } = new();
    [Parameter][EditorRequired] public List<LandViewModel> Laender { get; set; } = new();
    [Parameter][EditorRequired] public List<KontaktartViewModel> KontaktArten { get; set; } = new();
    
    [Parameter]public bool isSmallDown { get; set; }
    /// <summary>
    /// Replaced with new instances on every parameter set, so other code should not keep references
    /// to old items across renders.
    /// </summary>
    List<ContentTemplateItem> contentTemplateItems { get; set; } = new();
    /// <summary>
    /// Typed as object, but only its first element is read back, and only as a ContentTemplateItem.
    /// </summary>
    IEnumerable<object> ExpandedItems { get; set; } = new List<object>();
    int ActiveTabIndex { get; set; }
    /// <summary>
    /// Runs on every render of the parent that passes parameters, so the section counts follow the
    /// latest Azubi detail lists. Nothing is awaited here.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // While Azubi is null, the previous section list and expansion are kept unchanged.
        if (Azubi != null)
        {
            InitContentList();
            
            // The expanded item still points at an instance from the list that was just discarded.
            // It is swapped for the new item with the same Id. For example, if section 3 was open,
            // ExpandedItems afterwards holds the new Id 3 item with its updated count. Only the
            // first expanded item is kept.
            if (ExpandedItems.Any())
            {
                var expandItem = ExpandedItems.First() as ContentTemplateItem;
                ExpandedItems = new List<ContentTemplateItem>() { contentTemplateItems.FirstOrDefault(a => a.Id == expandItem.Id) };
            }
        }
    }

    /// <summary>
    /// Builds six fixed sections with Ids 0 to 5. Stammdaten has no count, and the other five read
    /// Count from the matching Azubi detail collection, so those collections must be non-null.
    /// </summary>
    private void InitContentList()
    {
        contentTemplateItems = new()
        {
            new ContentTemplateItem()
            {
                // Ids are the key used to restore the expanded section after a rebuild, so each
                // must stay unique.
                Id = 0,
                Title = "Stammdaten",
                IconCssClass = fontAwesome.Pruefungsleistungen,
                Visible = true
            },
            new ContentTemplateItem()
            {
                Id = 1,
                Title = "Deine Präferenzen!",
                IconCssClass = fontAwesome.Studienverlauf,
                Visible = true,
                Count = Azubi.TaetigkeitenDetails.Count,
            },
            new ContentTemplateItem()
            {
                Id = 2,
                Title = "Ausbildung",
                IconCssClass = fontAwesome.Studienverlauf,
                Visible = true,
                Count = Azubi.AusbildungenDetails.Count
            },
            new ContentTemplateItem()
            {
                Id = 3,
                Title = "Berufserfahrung",
                IconCssClass = fontAwesome.Studienverlauf,
                Count = Azubi.BerufserfahrungDetails.Count,
                Visible = true
            },
            
            new ContentTemplateItem()
            {
                Id = 4, Title = "Region",
                IconCssClass =  fontAwesome.Studienverlauf,
                Count = Azubi.PlzGebieteDetails.Count, Visible = true
            },
            new ContentTemplateItem()
            {
                Id = 5, 
                Title = "Deine Bewerbungsunterlagen (Dokumente)",
                IconCssClass = fontAwesome.Dokumente,
                Count = Azubi.UploadDetails.Count, 
                Visible = true
            }
        };
    }
}
