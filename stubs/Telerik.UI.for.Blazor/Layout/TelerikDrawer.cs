// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>
/// Overlay drawer: hidden until ToggleAsync() opens it; the next call or a click on the overlay closes it.
/// Template(Data) renders the item list (the library handles item clicks itself); DrawerContent always renders.
/// SelectedItem(Changed), TextField, UrlField, IconField and MiniMode are accepted and not used.
/// </summary>
public class TelerikDrawer<TItem> : ComponentBase
{
    [Parameter] public IEnumerable<TItem>? Data { get; set; }
    [Parameter] public bool MiniMode { get; set; }
    [Parameter] public DrawerMode Mode { get; set; }
    [Parameter] public TItem? SelectedItem { get; set; }
    [Parameter] public EventCallback<TItem> SelectedItemChanged { get; set; }
    [Parameter] public string? TextField { get; set; }
    [Parameter] public string? UrlField { get; set; }
    [Parameter] public string? IconField { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public RenderFragment<IEnumerable<TItem>>? Template { get; set; }
    [Parameter] public RenderFragment? DrawerContent { get; set; }

    private bool expanded;

    /// <summary>Opens the drawer if closed, closes it if open.</summary>
    public async Task ToggleAsync()
    {
        expanded = !expanded;
        await InvokeAsync(StateHasChanged);
    }

    private void Close()
    {
        expanded = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join("k-drawer-container k-drawer-overlay", expanded ? "k-drawer-expanded" : null));

        if (expanded)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "k-overlay");
            builder.AddAttribute(4, "style", "position:fixed;inset:0;z-index:9000;background:rgba(0,0,0,.5)");
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.CloseElement();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "k-drawer k-drawer-start");
            builder.AddAttribute(8, "style", Css.Style(("position", "fixed"), ("top", "0"), ("bottom", "0"), ("left", "0"),
                ("z-index", "9001"), ("overflow", "auto"), ("background", "#fff"), ("width", Width)));
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "k-drawer-wrapper");
            if (Template is not null)
                builder.AddContent(11, Template(Data ?? Enumerable.Empty<TItem>()));
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "k-drawer-content");
        builder.AddContent(14, DrawerContent);
        builder.CloseElement();

        builder.CloseElement();
    }
}
