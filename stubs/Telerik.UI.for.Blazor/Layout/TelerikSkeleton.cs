// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>A placeholder block of the given size (no animation).</summary>
public class TelerikSkeleton : ComponentBase
{
    [Parameter] public SkeletonShapeType ShapeType { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Height { get; set; }
    [Parameter] public string? Class { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var shape = ShapeType switch
        {
            SkeletonShapeType.Rectangle => "k-skeleton-rect",
            SkeletonShapeType.Circle => "k-skeleton-circle",
            _ => "k-skeleton-text"
        };
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", Css.Join("k-skeleton", shape, Class));
        builder.AddAttribute(2, "style", Css.Style(("display", "block"), ("width", Width), ("height", Height)));
        builder.CloseElement();
    }
}
