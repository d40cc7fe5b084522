// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>
/// One panel per Data item: the PanelBarBinding's HeaderTemplate(item) as header, ContentTemplate(item) as body while expanded.
/// ExpandedItems is matched by reference. ExpandMode.Single: a header click expands that panel only, or collapses it if open.
/// </summary>
public class TelerikPanelBar : ComponentBase
{
    [Parameter] public IEnumerable<object>? Data { get; set; }
    [Parameter] public PanelBarExpandMode ExpandMode { get; set; }
    [Parameter] public IEnumerable<object>? ExpandedItems { get; set; }
    [Parameter] public EventCallback<IEnumerable<object>> ExpandedItemsChanged { get; set; }
    [Parameter] public RenderFragment? PanelBarBindings { get; set; }

    /// <summary>
    /// Only the most recently registered PanelBarBinding is kept, and it is used for every item.
    /// The library matches bindings to levels and renders nested child items, while this stub
    /// renders Data as one flat list.
    /// </summary>
    internal PanelBarBinding? Binding { get; set; }

    private List<object> expanded = new();
    private IEnumerable<object>? lastExpandedItemsParameter;

    protected override void OnParametersSet()
    {
        if (!ReferenceEquals(lastExpandedItemsParameter, ExpandedItems))
        {
            lastExpandedItemsParameter = ExpandedItems;
            expanded = ExpandedItems?.ToList() ?? new();
        }
    }

    private bool IsExpanded(object item) => expanded.Any(e => ReferenceEquals(e, item));

    private async Task ToggleAsync(object item)
    {
        List<object> next;
        if (IsExpanded(item))
            next = expanded.Where(e => !ReferenceEquals(e, item)).ToList();
        else if (ExpandMode == PanelBarExpandMode.Single)
            next = new List<object> { item };
        else
            next = new List<object>(expanded) { item };

        expanded = next;
        StateHasChanged();
        await ExpandedItemsChanged.InvokeAsync(next);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<TelerikPanelBar>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(b =>
        {
            b.AddContent(0, PanelBarBindings); // the binding registers here
            b.OpenComponent<LateRender>(1);
            b.AddComponentParameter(2, "ChildContent", (RenderFragment)RenderPanels);
            b.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderPanels(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "ul");
        builder.AddAttribute(1, "class", "k-panelbar");
        builder.AddAttribute(2, "role", "tree");
        foreach (var item in Data ?? Enumerable.Empty<object>())
        {
            var open = IsExpanded(item);
            builder.OpenElement(3, "li");
            builder.SetKey(item);
            builder.AddAttribute(4, "class", Css.Join("k-panelbar-header k-item", open ? "k-expanded" : null));
            builder.AddAttribute(5, "role", "treeitem");
            builder.AddAttribute(6, "aria-expanded", open ? "true" : "false");

            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", Css.Join("k-link", open ? "k-selected" : null));
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleAsync(item)));
            if (Binding?.HeaderTemplate is { } header) builder.AddContent(10, header(item));
            else builder.AddContent(11, item.ToString());
            builder.CloseElement();

            if (open)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "k-panelbar-content");
                if (Binding?.ContentTemplate is { } content) builder.AddContent(14, content(item));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

/// <summary>The templates of the enclosing TelerikPanelBar's panels.</summary>
public class PanelBarBinding : ComponentBase, IDisposable
{
    [CascadingParameter] private TelerikPanelBar? PanelBar { get; set; }

    [Parameter] public RenderFragment<object>? HeaderTemplate { get; set; }
    [Parameter] public RenderFragment<object>? ContentTemplate { get; set; }

    protected override void OnParametersSet()
    {
        if (PanelBar is not null) PanelBar.Binding = this;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) { }

    public void Dispose()
    {
        if (PanelBar is not null && ReferenceEquals(PanelBar.Binding, this)) PanelBar.Binding = null;
    }
}
