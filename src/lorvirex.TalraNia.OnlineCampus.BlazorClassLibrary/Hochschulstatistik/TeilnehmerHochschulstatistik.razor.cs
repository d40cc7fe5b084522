using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Hochschulstatistik;

public partial class TeilnehmerHochschulstatistik
{
    [Parameter, EditorRequired]
    public HochschulstatistikTeilnehmerViewModel? Hochschulstatistik { get; set; }

    [Parameter, EditorRequired]
    public List<HochschulstatistikListBaseViewModel>? Einschreibungsarten { get; set; }

    [Parameter, EditorRequired]
    public List<HochschulstatistikListZugangsberechtigungViewModel>? Schularten { get; set; }
    [Parameter, EditorRequired]
    public List<HochschulstatistikListStadtViewModel>? Schulorte { get; set; }
    [Parameter, EditorRequired]
    public List<HochschulstatistikListLandViewModel>? Laender { get; set; }
    [Parameter, EditorRequired]
    public List<HochschulstatistikListHochschuleViewModel>? Hochschulen { get; set; }
    [Parameter, EditorRequired]
    public List<HochschulstatistikListAbschlussViewModel>? Abschluesse { get; set; }
    [Parameter, EditorRequired]
    public List<HochschulstatistikListBaseViewModel>? Semester { get; set; }
    [Parameter, EditorRequired]
    public List<HochschulstatistikListBaseViewModel>? Unterbrechungsarten { get; set; }
    [Parameter, EditorRequired]
    public List<HochschulstatistikListBaseViewModel>? Notenliste { get; set; }
    [Parameter, EditorRequired]
    public List<HochschulstatistikListBaseViewModel>? Ergebnisliste { get; set; }
    [Parameter, EditorRequired]
    public List<HochschulstatistikListStudienfachViewModel>? Studienfachliste { get; set; }

    [Parameter]
    public EventCallback ShowHinweisZeitstudium { get; set; }
    
    [Parameter]
    public EventCallback FinishedHochschulstatistik { get; set; }

    public bool ShowHinweisSchultypIsNotValid { get; set; }
    public bool ShowHinweisSchulortIsNotValid { get; set; }
    private int WizardStep { get; set; }
    List<int> HochschulzugangsberechtigungJahr { get; set; } = new List<int>();

    /// <summary>
    /// Fills the year list once per component instance, from 1980 up to and including the current
    /// year, ascending.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        var startYear = 1980;

        while (startYear <= DateTime.Today.Year)
        {
            HochschulzugangsberechtigungJahr.Add(startYear);
            startYear++;
        }
        await InvokeAsync(StateHasChanged);
    }
    /// <summary>
    /// Both hints are reset first so a corrected field no longer shows its hint. The two checks run
    /// independently, so both hints can show together, and either one alone cancels the step
    /// change.
    /// </summary>
    private async Task SchrittEinsChange(WizardStepChangeEventArgs e)
    {
        ShowHinweisSchulortIsNotValid = false;
        ShowHinweisSchultypIsNotValid = false;

        if (string.IsNullOrWhiteSpace(Hochschulstatistik.EF118Wert) ||
            !Hochschulstatistik.SelectedSchulabschlussEF118Wert.HasValue)
        {
            ShowHinweisSchultypIsNotValid = true;
            e.IsCancelled = true;
        }

        if (string.IsNullOrWhiteSpace(Hochschulstatistik.EF119Wert) ||
            string.IsNullOrWhiteSpace(Hochschulstatistik.SelectedStadtartEF119Wert))
        {
            ShowHinweisSchulortIsNotValid = true;
            e.IsCancelled = true;
        }

        await InvokeAsync(StateHasChanged);
    }

    private async Task SchrittZweiChange(WizardStepChangeEventArgs e)
    {
        // Step index 2 is only for "Zweitstudium" (exact, case-sensitive match). Any other value
        // cancels the move and jumps straight to step 3, skipping step 2.
        if (e.TargetIndex == 2)
        {
            if (Hochschulstatistik.EF033Wert != "Zweitstudium")
            {
                e.IsCancelled = true;
                WizardStep = 3;
            }
        }

        // No asynchronous work here; the yield only keeps the handler awaitable.
        await Task.Yield();
    }

    private async Task SchrittZusammenfassungChange(WizardStepChangeEventArgs e)
    {
        // Going back from the summary mirrors the forward skip: without "Zweitstudium", step 2 is
        // bypassed and the wizard lands on step 1.
        if (e.TargetIndex == 2)
        {
            if (Hochschulstatistik.EF033Wert != "Zweitstudium")
            {
                e.IsCancelled = true;
                WizardStep = 1;
            }
        }

        await Task.Yield();
    }
}
