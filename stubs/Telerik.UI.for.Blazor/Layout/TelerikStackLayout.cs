// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>A flex box: Orientation gives the direction, Spacing the gap, the aligns its alignment.</summary>
public class TelerikStackLayout : ComponentBase
{
    [Parameter] public StackLayoutOrientation Orientation { get; set; }
    [Parameter] public string? Spacing { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Height { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public StackLayoutHorizontalAlign HorizontalAlign { get; set; } = StackLayoutHorizontalAlign.Stretch;
    [Parameter] public StackLayoutVerticalAlign VerticalAlign { get; set; } = StackLayoutVerticalAlign.Stretch;
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var horizontal = Orientation == StackLayoutOrientation.Horizontal;
        // Every value other than Left and Center becomes stretch in this stub, whereas Telerik's
        // Right value aligns the items to the end.
        var h = HorizontalAlign switch
        {
            StackLayoutHorizontalAlign.Left => "flex-start",
            StackLayoutHorizontalAlign.Center => "center",
            _ => "stretch"
        };
        var v = VerticalAlign switch
        {
            StackLayoutVerticalAlign.Top => "flex-start",
            StackLayoutVerticalAlign.Center => "center",
            StackLayoutVerticalAlign.Bottom => "flex-end",
            _ => "stretch"
        };

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join("k-stack-layout", horizontal ? "k-hstack" : "k-vstack", Class));
        builder.AddAttribute(2, "style", Css.Style(
            ("display", "flex"),
            ("flex-direction", horizontal ? "row" : "column"),
            // Horizontal: the main axis is horizontal; "stretch" on the main axis means equal shares.
            ("justify-content", horizontal ? (h == "stretch" ? null : h) : (v == "stretch" ? null : v)),
            ("align-items", horizontal ? v : h),
            ("gap", Spacing),
            ("width", Width),
            ("height", Height)));
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }
}
