// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>Renders nothing: the targeted elements carry a title attribute, which browsers show natively.</summary>
public class TelerikTooltip : ComponentBase
{
    [Parameter] public string? TargetSelector { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public TooltipShowEvent ShowOn { get; set; }
    [Parameter] public TooltipPosition Position { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) { }
}
