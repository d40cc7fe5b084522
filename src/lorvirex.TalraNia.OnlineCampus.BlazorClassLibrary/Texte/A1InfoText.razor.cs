/*
 * Fetches the texts for TextKey and the optional Variante once, at initialization, through
 * TexteHttpClient, then picks the one to show in a Telerik popover. InfoClick opens the popover
 * and ClosePopover hides it. ButtonId gets a new GUID suffix per instance, so several info buttons
 * on one page keep distinct ids.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Texte;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;
using Telerik.SvgIcons;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Texte;

public partial class A1InfoText : ComponentBase
{
    [Parameter, EditorRequired]
    public string TextKey { get; set; }

    [Parameter] public int? Variante { get; set; }

    [Parameter] public A1TexteType? TextType { get; set; } = A1TexteType.None;

    private List<A1TexteViewModel> a1Texte { get; set; }
    private A1TexteViewModel currentText { get; set; }

    private TelerikPopover PopoverRef { get; set; }
    private string ButtonId { get; } = "infoTextButton" + Guid.NewGuid().ToString("N");

    [Inject] private TexteHttpClient texteService { get; set; }
    [Inject] private FontAwesomeIconClasses fontawesome { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // With a null TextKey no request is made and currentText stays null.
        if (TextKey is not null)
        {
            var varianteModel = new TextKeyVarianteModel()
            {
                VariantenId = this.Variante,
                TextKey = this.TextKey

            };

            var (response, result) = await texteService.GetA1TexteAsync(varianteModel);
            // On a non-success status both a1Texte and currentText stay unset.
            if (response.IsSuccessStatusCode)
            {
                a1Texte = result;
                // Exact match first: Variante 2 and key "X" picks the entry with Variante 2 and
                // key "X". A null Variante matches only entries whose Variante is null.
                currentText = a1Texte?.FirstOrDefault(t => t.Variante == Variante && t.TextKey == TextKey);
                if (currentText == null)
                {
                    // The key-only fallback runs only when a variant was requested, so a null
                    // Variante never falls back to a variant-specific text.
                    if (Variante != null)
                    {
                        currentText = a1Texte?.FirstOrDefault(t => t.TextKey == TextKey);
                    }
                }
            }
        }
    }

    private void ClosePopover()
    {
        PopoverRef.Hide();
    }

    private void InfoClick()
    {
        PopoverRef.Show();
    }
}
