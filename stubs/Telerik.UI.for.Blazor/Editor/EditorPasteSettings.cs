// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;

namespace Telerik.Blazor.Components;

/// <summary>Paste cleanup options of the editor. The stand-in editor is a plain textarea, so it renders nothing.</summary>
public class EditorPasteSettings : ComponentBase
{
    [Parameter] public bool ConvertMsLists { get; set; }
    [Parameter] public bool RemoveMsClasses { get; set; }
    [Parameter] public bool RemoveMsStyles { get; set; }
    [Parameter] public List<string>? StripTags { get; set; }
    [Parameter] public List<string>? RemoveAttributes { get; set; }

    protected override bool ShouldRender() => false;
}
