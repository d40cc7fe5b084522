// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// The external drop area named by <c>TelerikUpload.DropZoneId</c>. The stand-in only renders the element;
/// files are dropped on, or picked with, the upload's own file input.
/// </summary>
public class TelerikDropZone : ComponentBase
{
    [Parameter] public string? Id { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", Id);
        builder.AddAttribute(2, "class", "k-external-dropzone");
        builder.CloseElement();
    }
}
