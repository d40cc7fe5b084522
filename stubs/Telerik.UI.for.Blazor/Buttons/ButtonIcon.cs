// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.SvgIcons;

namespace Telerik.Blazor.Components;

/// <summary>
/// Renders a button's <c>Icon</c>: an <see cref="SvgIcon"/> as <c>&lt;span class="k-icon k-svg-icon k-svg-i-{name}"&gt;</c>,
/// a string as CSS classes on <c>&lt;i&gt;</c> (Font Awesome), anything else as a Telerik font icon.
/// </summary>
internal static class ButtonIcon
{
    internal static void Render(RenderTreeBuilder builder, object? icon)
    {
        switch (icon)
        {
            case null:
                return;
            case string css when string.IsNullOrWhiteSpace(css):
                return;
            case string css:
                builder.OpenElement(0, "i");
                builder.AddAttribute(1, "class", css);
                builder.AddAttribute(2, "aria-hidden", "true");
                builder.CloseElement();
                return;
            case SvgIcon svg:
                builder.OpenElement(3, "span");
                builder.AddAttribute(4, "class", $"k-icon k-svg-icon k-svg-i-{svg.Name} k-button-icon");
                builder.AddAttribute(5, "aria-hidden", "true");
                builder.CloseElement();
                return;
            default:
                builder.OpenElement(6, "span");
                builder.AddAttribute(7, "class", $"k-icon k-font-icon k-i-{icon} k-button-icon");
                builder.AddAttribute(8, "aria-hidden", "true");
                builder.CloseElement();
                return;
        }
    }
}
