// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>
/// Tabs: the TabStripTab children register in declaration order; ActiveTabIndex counts them all, hidden ones included.
/// A header click raises ActiveTabIndexChanged. With PersistTabContent every tab's content stays rendered (inactive ones hidden).
/// </summary>
public class TelerikTabStrip : ComponentBase
{
    [Parameter] public int ActiveTabIndex { get; set; }
    [Parameter] public EventCallback<int> ActiveTabIndexChanged { get; set; }
    [Parameter] public bool PersistTabContent { get; set; }
    /// <summary>
    /// In this stub, Scrollable only adds a CSS class. The library's tab strip shows scroll buttons
    /// when the tabs overflow.
    /// </summary>
    [Parameter] public bool Scrollable { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    internal readonly ChildList<TabStripTab> Tabs = new();
    private int activeIndex;
    private int? lastActiveTabIndexParameter;

    protected override void OnParametersSet()
    {
        if (lastActiveTabIndexParameter != ActiveTabIndex)
        {
            lastActiveTabIndexParameter = ActiveTabIndex;
            activeIndex = ActiveTabIndex;
        }
    }

    private async Task SelectAsync(int index)
    {
        if (index == activeIndex) return;
        activeIndex = index;
        StateHasChanged();
        await ActiveTabIndexChanged.InvokeAsync(index);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        Tabs.BeginPass();
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join("k-tabstrip k-tabstrip-top", Scrollable ? "k-tabstrip-scrollable" : null));
        builder.OpenComponent<CascadingValue<TelerikTabStrip>>(2);
        builder.AddComponentParameter(3, "Value", this);
        builder.AddComponentParameter(4, "IsFixed", true);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(b =>
        {
            b.AddContent(0, ChildContent); // the tabs register here
            b.OpenComponent<LateRender>(1);
            b.AddComponentParameter(2, "ChildContent", (RenderFragment)RenderTabs);
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderTabs(RenderTreeBuilder builder)
    {
        var tabs = Tabs.Items;

        builder.OpenElement(0, "ul");
        builder.AddAttribute(1, "class", "k-tabstrip-items k-reset");
        builder.AddAttribute(2, "role", "tablist");
        for (var i = 0; i < tabs.Count; i++)
        {
            var tab = tabs[i];
            if (!tab.Visible) continue;
            var index = i;
            builder.OpenElement(3, "li");
            builder.SetKey(tab);
            builder.AddAttribute(4, "class", Css.Join("k-item", index == activeIndex ? "k-active" : null));
            builder.AddAttribute(5, "role", "tab");
            builder.AddAttribute(6, "aria-selected", index == activeIndex ? "true" : "false");
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectAsync(index)));
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "k-link");
            if (tab.HeaderTemplate is not null) builder.AddContent(10, tab.HeaderTemplate);
            else builder.AddContent(11, tab.Title);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        for (var i = 0; i < tabs.Count; i++)
        {
            var tab = tabs[i];
            var active = i == activeIndex && tab.Visible;
            if (!active && !(PersistTabContent && tab.Visible)) continue;
            builder.OpenElement(20, "div");
            builder.SetKey(tab);
            builder.AddAttribute(21, "class", Css.Join("k-tabstrip-content", active ? "k-active" : null));
            builder.AddAttribute(22, "role", "tabpanel");
            builder.AddAttribute(23, "style", active ? null : "display:none");
            builder.AddAttribute(24, "aria-hidden", active ? null : "true");
            builder.AddContent(25, tab.Content);
            builder.CloseElement();
        }
    }
}

/// <summary>A tab of the enclosing TelerikTabStrip. Renders nothing itself; the tab strip renders header and content.</summary>
public class TabStripTab : ComponentBase, IDisposable
{
    [CascadingParameter] private TelerikTabStrip? TabStrip { get; set; }

    [Parameter] public string? Title { get; set; }
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter] public RenderFragment? HeaderTemplate { get; set; }
    [Parameter] public RenderFragment? Content { get; set; }

    protected override void OnParametersSet() => TabStrip?.Tabs.Touch(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder) { }

    public void Dispose() => TabStrip?.Tabs.Remove(this);
}
