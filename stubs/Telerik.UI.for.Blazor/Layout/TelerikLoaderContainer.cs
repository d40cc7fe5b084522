// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>While Visible: an overlay with Template, or else a spinner and Text. OverlayThemeColor and LoaderType are not used.</summary>
public class TelerikLoaderContainer : ComponentBase
{
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter] public string? Text { get; set; }
    [Parameter] public string? OverlayThemeColor { get; set; }
    [Parameter] public LoaderType LoaderType { get; set; }
    [Parameter] public RenderFragment? Template { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible) return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-loader-container k-loader-top");
        builder.AddAttribute(2, "style", "position:absolute;inset:0;z-index:100;display:flex;align-items:center;justify-content:center");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "k-loader-container-overlay");
        builder.AddAttribute(5, "style", "position:absolute;inset:0;background:rgba(255,255,255,.6)");
        builder.CloseElement();

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "k-loader-container-inner");
        builder.AddAttribute(8, "style", "position:relative");
        if (Template is not null)
        {
            builder.AddContent(9, Template);
        }
        else
        {
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "class", "k-loader k-loader-infinite-spinner");
            builder.AddAttribute(12, "role", "progressbar");
            builder.CloseElement();
            if (!string.IsNullOrEmpty(Text))
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "k-loader-container-label");
                builder.AddContent(15, Text);
                builder.CloseElement();
            }
        }
        builder.CloseElement();

        builder.CloseElement();
    }
}
