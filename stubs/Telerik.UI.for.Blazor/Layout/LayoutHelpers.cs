// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Internal helpers of the layout components: ordered child registration and late rendering.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.LayoutStandIn;

/// <summary>
/// Children (tabs, wizard steps, gauge pointers) in declaration order.
/// The parent calls <see cref="BeginPass"/> when it renders; each child calls <see cref="Touch"/> from
/// OnParametersSet, which Blazor runs in declaration order while it diffs the parent's child content,
/// and <see cref="Remove"/> when disposed. A child whose parameters did not change in a pass keeps its place.
/// </summary>
internal sealed class ChildList<T> where T : class
{
    private List<T> items = new();
    private readonly List<T> pass = new();
    private bool dirty;

    public void BeginPass() => pass.Clear();

    public void Touch(T child)
    {
        if (!pass.Contains(child)) pass.Add(child);
        dirty = true;
    }

    public void Remove(T child)
    {
        items.Remove(child);
        pass.Remove(child);
    }

    public IReadOnlyList<T> Items
    {
        get
        {
            if (dirty) Merge();
            return items;
        }
    }

    private void Merge()
    {
        var result = new List<T>(pass);
        for (var i = 0; i < items.Count; i++)
        {
            if (result.Contains(items[i])) continue;
            var at = 0;
            for (var j = i - 1; j >= 0; j--)
            {
                var k = result.IndexOf(items[j]);
                if (k >= 0) { at = k + 1; break; }
            }
            result.Insert(at, items[i]);
        }
        items = result;
        dirty = false;
    }
}

/// <summary>
/// Renders its ChildContent only when its own (queued) render runs, i.e. after the sibling components
/// declared in the same content have received their parameters. Parents use it to render what their
/// registered children describe (tab headers, wizard buttons, panels) with the children's current values.
/// </summary>
internal sealed class LateRender : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}

internal static class Css
{
    /// <summary>Joins the non-empty class names with spaces.</summary>
    public static string Join(params string?[] classes)
        => string.Join(' ', classes.Where(c => !string.IsNullOrWhiteSpace(c)));

    /// <summary>Builds an inline style from name/value pairs, skipping empty values; null when all are empty.</summary>
    public static string? Style(params (string Name, string? Value)[] parts)
    {
        var s = string.Join(';', parts.Where(p => !string.IsNullOrWhiteSpace(p.Value)).Select(p => $"{p.Name}:{p.Value}"));
        return s.Length == 0 ? null : s;
    }
}
