// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;

namespace Telerik.Blazor.Components;

/// <summary>Popup size of a dropdown. The plain &lt;select&gt; of the stand-in has no popup, so it renders nothing.</summary>
public class DropDownListPopupSettings : ComponentBase
{
    [Parameter] public string? Height { get; set; }
    [Parameter] public string? MaxHeight { get; set; }

    protected override bool ShouldRender() => false;
}
