/*
 * Renders a wrapping deck of AnzahlItems round avatars, each showing the injected user icon
 * instead of a picture; all avatars are identical and carry no data.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;

/// <summary>
/// Dieser Skeleton wird geladen, wenn keine Logos im System hinterlegt sind.
/// </summary>
public class AvatarListSkeleton : ComponentBase
{
    [Inject]
    FontAwesomeIconClasses fontawesome { get; set; }

    /// <summary>
    /// Defaults to 8. Zero or a negative value leaves only the empty card-deck div.
    /// </summary>
    [Parameter]
    public int AnzahlItems { set; get; } = 8;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-card-deck flex-center flex-wrap justify-content-center");
        for (int i = 0; i < AnzahlItems; i++)
        {
            builder.OpenComponent<TelerikAvatar>(2);
            builder.AddComponentParameter(3, "Type", AvatarType.Icon);
            builder.AddComponentParameter(4, "Size", "lg");
            builder.AddComponentParameter(5, "Rounded", "full");
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(avatar =>
            {
                avatar.OpenComponent<FontAwesomeIcon>(7);
                // The icon class comes from the injected FontAwesomeIconClasses, so every avatar
                // shows the same user icon.
                avatar.AddComponentParameter(8, "IconClass", fontawesome.User);
                avatar.CloseComponent();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
