// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>A toolbar row holding its <see cref="ToolBarButton"/>s.</summary>
public class TelerikToolBar : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-toolbar");
        builder.AddAttribute(2, "role", "toolbar");
        builder.AddAttribute(3, "style", "display: flex; flex-wrap: wrap; gap: .5em; align-items: center;");
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}
