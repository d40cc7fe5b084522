/*
 * Code-behind for a Blazor component that receives a department's action list from its parent.
 * When an action is clicked, it stores that action's id, hides the list and raises OnRegistrieren
 * with the id so the parent can start the registration.
 */
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Services;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Aktionen;

public partial class AktionListe : ComponentBase
{
    [Parameter, EditorRequired]
    public List<AktionTerminViewModel> FachbereichAktionen { get; set; }

    [Parameter, EditorRequired]
    public int Fachbereich { get; set; }

    [Parameter] public EventCallback<int> OnRegistrieren { get; set; }

    public bool ShowList { get; set; } = true;
    public bool ShowWizard { get; set; }

    public int AktionsId { get; set; }

    public AktionViewModel Aktion { get; set; }

    public int IdFachbereich { get; set; }

    public bool IsLoading { get; set; } // Am Anfang auf false setzen

    [Inject] private TeilnehmerHttpClient httpClient { get; set; }
    [Inject] private ITelerikStringLocalizer L { get; set; }

    public bool isSmallDown { get; set; } = false;
    public bool IsInitialized { get; set; }
    public bool IstGebucht { get; set; }

    protected override async Task OnInitializedAsync()
    {
        base.OnInitialized();
    }

    protected override async Task OnParametersSetAsync()
    {
        // IsInitialized becomes true on the first parameter set and stays true on later sets,
        // since nothing here resets it.
        if (!IsInitialized)
        {
            IsInitialized = true;
        }

        await base.OnParametersSetAsync();
    }


    private async Task OnClickHandler(AktionTerminViewModel aktion)
    {
        AktionsId = aktion.IDAktion;
        // The list is hidden before the callback is awaited, so the parent's handler already sees
        // ShowList as false. The id it receives equals the stored AktionsId.
        ShowList = false;

        await OnRegistrieren.InvokeAsync(AktionsId);
    }
}
