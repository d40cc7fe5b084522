/*
 * Backs the first step of a statistics form as a Blazor component, turning flat lists of school
 * types and school locations into two-level cascading selections whose choices are written into
 * the shared Hochschulstatistik model. OnInitializedAsync derives the parent lists from the
 * parameters and then restores earlier choices. The private SelectedSchulabschluss and
 * SelectedStadtart setters filter the child lists and clear the dependent child value.
 * EinschreibungartChange raises the ShowHinweisZweitstudium callback for one enrolment type.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Hochschulstatistik;

public partial class HochschulstatistikStep1 : ComponentBase
{
    /// <summary>
    /// Choosing this location kind replaces the filtered locations with the country list from
    /// Laender.
    /// </summary>
    private const string ABWEICHENDESTADTART = "Erwerb im Ausland";
    /// <summary>
    /// Label for locations whose Stadtart is null, so they can still be selected as a group.
    /// </summary>
    private const string OHNESTADTART = "Ohne";

    [Parameter, EditorRequired]
    public HochschulstatistikTeilnehmerViewModel Hochschulstatistik { get; set; } = new HochschulstatistikTeilnehmerViewModel();

    [Parameter, EditorRequired]
    public List<HochschulstatistikListBaseViewModel> Einschreibungsarten { get; set; }

    [Parameter, EditorRequired]
    public List<HochschulstatistikListZugangsberechtigungViewModel> Schularten { get; set; }
    public List<HochschulstatistikListZugangsberechtigungViewModel> Schulabschluesse { get; set; } = new List<HochschulstatistikListZugangsberechtigungViewModel>();
    public List<HochschulstatistikListZugangsberechtigungViewModel> AvailableSchularten { get; set; } = new List<HochschulstatistikListZugangsberechtigungViewModel>();

    [Parameter, EditorRequired]
    public List<HochschulstatistikListStadtViewModel> Schulorte { get; set; }
    public List<HochschulstatistikListStadtViewModel> Schulortarten { get; set; } = new List<HochschulstatistikListStadtViewModel>();
    public List<HochschulstatistikListStadtViewModel> AvailableSchulorte { get; set; } = new List<HochschulstatistikListStadtViewModel>();

    [Parameter, EditorRequired]
    public List<HochschulstatistikListLandViewModel> Laender { get; set; }


    [Parameter, EditorRequired]
    public List<int> HochschulzugangsberechtigungJahr { get; set; }

    [Parameter]
    public EventCallback ShowHinweisZweitstudium { get; set; }

    [Parameter]
    public bool ShowHinweisSchultypIsNotValid { get; set;} = false;

    [Parameter]
    public bool ShowHinweisSchulortIsNotValid { get; set; } = false;

    private int? selectedSchulabschluss;
    /// <summary>
    /// The setter stores the value in the field and in the model, then rebuilds AvailableSchularten
    /// from Schularten with a matching PruefungID. With a null value the list stays empty.
    /// </summary>
    private int? SelectedSchulabschluss
    {
        get
        {
            return selectedSchulabschluss;
        }
        set
        {
            selectedSchulabschluss = value;
            this.Hochschulstatistik.SelectedSchulabschlussEF118Wert = value;
            AvailableSchularten.Clear();
            if (selectedSchulabschluss.HasValue && Schularten is not null)
            {
                AvailableSchularten = Schularten.Where(s => s.PruefungID == selectedSchulabschluss.Value).ToList();
            }
            // Any change of the parent discards the child value, because the previous school type
            // may not belong to the new group.
            this.Hochschulstatistik.EF118Wert = null;
            StateHasChanged();
        }
    }

    private string selectedStadtart;
    private string SelectedStadtart
    {
        get
        {
            return selectedStadtart;
        }
        set
        {
            selectedStadtart = value;
            this.Hochschulstatistik.SelectedStadtartEF119Wert = value;

            AvailableSchulorte.Clear();

            // A null selection also takes this branch, but no location matches null after the ??
            // mapping, so AvailableSchulorte ends up empty.
            if (selectedStadtart != ABWEICHENDESTADTART && Schulorte is not null)
            {
                AvailableSchulorte = Schulorte.Where(s => (s.Stadtart ?? OHNESTADTART) == selectedStadtart).ToList();
            }
            else if (selectedStadtart == ABWEICHENDESTADTART && Laender is not null)
            {
                // Countries are wrapped as location items with only Name and Id set, so one
                // dropdown can list either kind.
                AvailableSchulorte = Laender.Select(x => new HochschulstatistikListStadtViewModel { Name = x.Name, Id = x.Id }).ToList();
            }                
            
            this.Hochschulstatistik.EF119Wert = null;
            StateHasChanged();
        }
    }

    protected override Task OnInitializedAsync()
    {
        if (Schularten is not null && !Schulabschluesse.Any())
        {
            // Builds one entry per PruefungID, named after the first item in its group. For
            // example, items with PruefungID 1, 1 and 2 give two entries.
            Schulabschluesse.AddRange(Schularten.GroupBy(s => s.PruefungID).Select(x => new HochschulstatistikListZugangsberechtigungViewModel{PruefungID = x.Key, PruefungName = x.FirstOrDefault()?.PruefungName}));
        }

        // The list is filled only while it is empty, so its entries are not appended a second
        // time.
        if (Schulorte is not null && !Schulortarten.Any())
        {
            // Resulting order: "Ohne" first, then the distinct non-null kinds sorted by name, then
            // the foreign option last.
            Schulortarten.Add(new HochschulstatistikListStadtViewModel
            {
                Stadtart = OHNESTADTART
            });
            Schulortarten.AddRange(Schulorte.Where(s => s.Stadtart is not null).GroupBy(g => g.Stadtart).Select(x => new HochschulstatistikListStadtViewModel
            {
                Stadtart = x.Key ?? OHNESTADTART
            }).OrderBy(s => s.Stadtart));

            Schulortarten.Add(new HochschulstatistikListStadtViewModel
            {
                Stadtart = ABWEICHENDESTADTART
            });
        }

        // The setter nulls EF118Wert, so the saved value is kept in a local and written back
        // afterwards. If no Schulabschluss was saved, an empty string is stored instead.
        if (!string.IsNullOrWhiteSpace(Hochschulstatistik.EF118Wert))
        {
            string ef118wert = Hochschulstatistik.EF118Wert;
            SelectedSchulabschluss = Hochschulstatistik.SelectedSchulabschlussEF118Wert;
            if (!Hochschulstatistik.SelectedSchulabschlussEF118Wert.HasValue)
            {
                ef118wert = string.Empty;
            }            
            Hochschulstatistik.EF118Wert = ef118wert;
        }

        // Restores the location pair the same way as EF118Wert above, because the SelectedStadtart
        // setter clears EF119Wert.
        if (!string.IsNullOrWhiteSpace(Hochschulstatistik.EF119Wert)) 
        {
            string ef119wert = Hochschulstatistik.EF119Wert;
            SelectedStadtart = Hochschulstatistik.SelectedStadtartEF119Wert;
            if (string.IsNullOrWhiteSpace(Hochschulstatistik.SelectedStadtartEF119Wert))
            {
                ef119wert = string.Empty;
            }
            Hochschulstatistik.EF119Wert = ef119wert;
        }
        return base.OnInitializedAsync();
    }

    private async Task EinschreibungartChange()
    {
        if (!string.IsNullOrWhiteSpace(this.Hochschulstatistik.EF033Wert))
        {
            // Finds the enrolment type by comparing names with EF033Wert. Only the item with Id 2
            // triggers the hint callback.
            var currentEinschreibungart = Einschreibungsarten?.FirstOrDefault(s => s.Name == this.Hochschulstatistik?.EF033Wert)?.Id;

            if (currentEinschreibungart == 2)
            {
                await this.ShowHinweisZweitstudium.InvokeAsync();
            }
        }
    }
}
