// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
namespace Telerik.Blazor.Components;

/// <summary>Marker of an editor tool (see <c>Telerik.Blazor.Components.Editor</c>).</summary>
public interface IEditorTool
{
}
