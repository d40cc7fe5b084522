// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>A round badge around ChildContent. Type, Size and Rounded are accepted and not used.</summary>
public class TelerikAvatar : ComponentBase
{
    [Parameter] public AvatarType Type { get; set; }
    [Parameter] public string? Size { get; set; }
    [Parameter] public string? Rounded { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "k-avatar");
        builder.OpenElement(2, "span");
        builder.AddAttribute(3, "class", Type == AvatarType.Icon ? "k-avatar-icon" : "k-avatar-text");
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}
