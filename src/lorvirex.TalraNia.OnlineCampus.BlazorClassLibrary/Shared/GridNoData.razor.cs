/*
 * Renders a centered placeholder block with one large icon, taken from the injected icon-class
 * constants, whose tooltip says that data is still loading or that none exists.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using lorvirex.TalraNia.DomainLayer.Core.Constants;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;

public class GridNoData : ComponentBase
{
    [Inject] private FontAwesomeIconClasses fontawesome { get; set;} 

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mt-4 p-4 text-center");
        builder.OpenComponent<FontAwesomeIcon>(2);
        builder.AddComponentParameter(3, "IconClass", fontawesome.KeineDaten);
        // With MarginEnd 3 and Size LG, FontAwesomeIcon builds the class string "<KeineDaten>
        // fa-lg  me-3".
        builder.AddComponentParameter(4, "MarginEnd", (int?)3);
        builder.AddComponentParameter(5, "Size", (FontAwesomeIcon.IconSize?)FontAwesomeIcon.IconSize.LG);
        builder.AddComponentParameter(6, "Title", "Daten werden noch geladen oder es sind keine Daten vorhanden");
        builder.CloseComponent();
        builder.CloseElement();
    }
}
