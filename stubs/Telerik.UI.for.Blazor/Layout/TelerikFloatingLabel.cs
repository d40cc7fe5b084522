// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>The input in ChildContent with Text as its label (always shown above it, no floating).</summary>
public class TelerikFloatingLabel : ComponentBase
{
    [Parameter] public string? Text { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", Css.Join("k-floating-label-container", Class));
        builder.AddAttribute(2, "style", "display:inline-flex;flex-direction:column-reverse");
        builder.AddContent(3, ChildContent);
        builder.OpenElement(4, "label");
        builder.AddAttribute(5, "class", "k-label k-floating-label");
        builder.AddContent(6, Text);
        builder.CloseElement();
        builder.CloseElement();
    }
}
