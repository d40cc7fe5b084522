// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>
/// A plain window: nothing unless Visible; title bar with WindowTitle and the WindowAction buttons, then WindowContent.
/// Modal adds an overlay (a click on it closes the window when CloseOnOverlayClick).
/// </summary>
public class TelerikWindow : ComponentBase
{
    [Parameter] public bool Visible { get; set; }
    [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
    [Parameter] public WindowState State { get; set; }
    [Parameter] public EventCallback<WindowState> StateChanged { get; set; }

    [Parameter] public string? Size { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? MaxWidth { get; set; }
    [Parameter] public string? MaxHeight { get; set; }
    /// <summary>
    /// This stub ignores ThemeColor. The library uses it to colour the title bar.
    /// </summary>
    [Parameter] public string? ThemeColor { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public bool Modal { get; set; }
    [Parameter] public bool CloseOnOverlayClick { get; set; }
    [Parameter] public bool Centered { get; set; }
    /// <summary>
    /// This stub ignores Resizable. In the library, it lets users resize the window by dragging its
    /// edges.
    /// </summary>
    [Parameter] public bool Resizable { get; set; }

    [Parameter] public RenderFragment? WindowTitle { get; set; }
    [Parameter] public RenderFragment? WindowActions { get; set; }
    [Parameter] public RenderFragment? WindowContent { get; set; }

    private bool visible;
    private WindowState state;
    private WindowState? lastStateParameter;

    protected override void OnParametersSet()
    {
        visible = Visible;
        // Adopt State only when the caller's value changes: BuchbareTermine recomputes it on every render.
        if (lastStateParameter != State)
        {
            lastStateParameter = State;
            state = State;
        }
    }

    /// <summary>The "Close" action without OnClick, and the overlay click.</summary>
    internal async Task CloseAsync()
    {
        visible = false;
        StateHasChanged();
        await VisibleChanged.InvokeAsync(false);
    }

    /// <summary>The "Maximize" action: toggles Maximized/Default.</summary>
    internal async Task ToggleMaximizeAsync()
    {
        state = state == WindowState.Maximized ? WindowState.Default : WindowState.Maximized;
        StateHasChanged();
        await StateChanged.InvokeAsync(state);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!visible) return;

        var maximized = state == WindowState.Maximized;

        if (Modal)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "k-overlay");
            builder.AddAttribute(2, "style", "position:fixed;inset:0;z-index:10000;background:rgba(0,0,0,.5)");
            if (CloseOnOverlayClick)
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAsync));
            builder.CloseElement();
        }

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", Css.Join("k-window", Size is null ? null : "k-window-" + Size,
            maximized ? "k-window-maximized" : null, Class));
        builder.AddAttribute(12, "role", "dialog");
        builder.AddAttribute(13, "aria-modal", Modal ? "true" : null);
        builder.AddAttribute(14, "style", maximized
            ? "position:fixed;inset:0;z-index:10001;display:flex;flex-direction:column;background:#fff"
            : Css.Style(("position", "fixed"), ("top", "50%"), ("left", "50%"), ("transform", "translate(-50%,-50%)"),
                ("z-index", "10001"), ("display", "flex"), ("flex-direction", "column"), ("background", "#fff"),
                ("width", Width), ("max-width", MaxWidth), ("max-height", MaxHeight)));

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "k-window-titlebar");
        builder.AddAttribute(22, "style", "display:flex;align-items:center");
        builder.OpenElement(23, "span");
        builder.AddAttribute(24, "class", "k-window-title");
        builder.AddAttribute(25, "style", "flex:1;min-width:0");
        builder.AddContent(26, WindowTitle);
        builder.CloseElement();
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "k-window-actions");
        builder.OpenComponent<CascadingValue<TelerikWindow>>(29);
        builder.AddComponentParameter(30, "Value", this);
        builder.AddComponentParameter(31, "IsFixed", true);
        builder.AddComponentParameter(32, "ChildContent", WindowActions);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "k-window-content");
        builder.AddAttribute(42, "style", "flex:1;overflow:auto");
        builder.AddContent(43, WindowContent);
        builder.CloseElement();

        builder.CloseElement();
    }
}

/// <summary>A title bar button of the enclosing TelerikWindow: Name "Close" or "Maximize".</summary>
public class WindowAction : ComponentBase
{
    [CascadingParameter] private TelerikWindow? Window { get; set; }

    [Parameter] public string? Name { get; set; }
    [Parameter] public string? Title { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

    private async Task ClickAsync(MouseEventArgs args)
    {
        // An action with its own OnClick does only that (Login.razor closes its window itself).
        if (OnClick.HasDelegate)
        {
            await OnClick.InvokeAsync(args);
            return;
        }
        if (Window is null) return;
        if (string.Equals(Name, "Close", StringComparison.OrdinalIgnoreCase))
            await Window.CloseAsync();
        else if (string.Equals(Name, "Maximize", StringComparison.OrdinalIgnoreCase))
            await Window.ToggleMaximizeAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", Css.Join("k-button k-window-action", Name is null ? null : "k-window-action-" + Name.ToLowerInvariant()));
        builder.AddAttribute(3, "title", Title ?? Name);
        builder.AddAttribute(4, "aria-label", Title ?? Name);
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClickAsync));
        // The library renders icons for its built-in actions, and those include Minimize. Here, a
        // Minimize action shows only its name, and a click on it does nothing unless it has its
        // own OnClick.
        builder.AddContent(6, Name?.ToLowerInvariant() switch
        {
            "close" => "×",
            "maximize" => "□",
            _ => Name
        });
        builder.CloseElement();
    }
}
