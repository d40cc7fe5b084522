/*
 * Node of a drawer menu tree, linked through Children and ParentItem and carrying its nesting
 * Level and expanded state.
 */
namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

public class DrawerItem
{
    public bool IsSeparator { get; set; }
    public string? Text { get; set; }
    public string? Icon { get; set; }
    public string? Url { get; set; }
    public string? IconClassField { get; set; }
    public string? CustomAction { get; set; }

    public bool Expanded { get; set; }
    public int Level { get; set; }
    public DrawerItem? ParentItem { get; set; }

    public List<DrawerItem> Children { get; set; } = [];

    /// <summary>
    /// Null-safe: a null or empty Children list gives false.
    /// </summary>
    public bool HasChildren => Children?.Any() is true;

    /// <summary>
    /// Returns IconClassField only when Text is null or empty, otherwise null.
    /// </summary>
    public string? IconClassWhenNoText => string.IsNullOrEmpty(Text) ? IconClassField : null;
}
