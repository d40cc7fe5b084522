// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Telerik.Blazor.Components;

/// <summary>A toolbar &lt;button type="button"&gt;, rendered only while <see cref="Visible"/>.</summary>
public class ToolBarButton : ComponentBase
{
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter] public string? Title { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
    [Parameter] public object? Icon { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible)
        {
            return;
        }

        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", "k-button k-button-flat k-button-flat-base k-toolbar-button");
        builder.AddAttribute(3, "title", Title);
        // Each click invokes OnClick, because this stub has no Enabled parameter, unlike Telerik's
        // ToolBarButton, which can be disabled.
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnClick.InvokeAsync(e)));
        builder.OpenRegion(5);
        ButtonIcon.Render(builder, Icon);
        builder.CloseRegion();
        if (ChildContent is not null)
        {
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "k-button-text");
            builder.AddContent(8, ChildContent);
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
