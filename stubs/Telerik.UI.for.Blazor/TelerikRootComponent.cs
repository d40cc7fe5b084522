// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Wrap the host layout in it: it cascades a DialogFactory (IsFixed) and renders the open dialog.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// This stub renders only ChildContent and the dialog host, while Telerik's root component also
/// provides the container in which its popups, such as dropdowns and windows, are rendered.
/// </summary>
public class TelerikRootComponent : ComponentBase
{
    private readonly DialogFactory dialogs = new();

    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<DialogFactory>>(0);
        builder.AddComponentParameter(1, nameof(CascadingValue<DialogFactory>.Value), dialogs);
        builder.AddComponentParameter(2, nameof(CascadingValue<DialogFactory>.IsFixed), true);
        builder.AddComponentParameter(3, nameof(CascadingValue<DialogFactory>.ChildContent), ChildContent);
        builder.CloseComponent();

        // The dialog lives in its own component, so opening one does not re-render the whole app.
        builder.OpenComponent<DialogHost>(4);
        builder.AddComponentParameter(5, nameof(DialogHost.Dialogs), dialogs);
        builder.CloseComponent();
    }
}

/// <summary>Renders DialogFactory's current dialog as a plain modal.</summary>
internal sealed class DialogHost : ComponentBase, IDisposable
{
    [Parameter] public DialogFactory Dialogs { get; set; } = default!;

    private DialogFactory? subscribed;

    protected override void OnParametersSet()
    {
        if (ReferenceEquals(subscribed, Dialogs)) return;
        if (subscribed != null) subscribed.Changed -= OnChanged;
        subscribed = Dialogs;
        subscribed.Changed += OnChanged;
    }

    private void OnChanged() => _ = InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var request = Dialogs.Current;
        if (request == null) return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-overlay");
        builder.AddAttribute(2, "style", "position:fixed;inset:0;z-index:20000;background:rgba(0,0,0,.5)");
        builder.CloseElement();

        builder.OpenElement(3, "div");
        builder.SetKey(request);
        builder.AddAttribute(4, "class", "k-window k-dialog");
        builder.AddAttribute(5, "role", "alertdialog");
        builder.AddAttribute(6, "aria-modal", "true");
        builder.AddAttribute(7, "style", "position:fixed;top:50%;left:50%;transform:translate(-50%,-50%);z-index:20001;background:#fff;min-width:300px");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "k-window-titlebar");
        builder.OpenElement(10, "span");
        builder.AddAttribute(11, "class", "k-window-title");
        builder.AddContent(12, request.Title);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "k-window-content");
        builder.AddContent(15, request.Text);
        builder.CloseElement();

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "k-dialog-actions");
        builder.OpenElement(18, "button");
        builder.AddAttribute(19, "type", "button");
        builder.AddAttribute(20, "class", "k-button k-button-primary");
        builder.AddAttribute(21, "onclick", EventCallback.Factory.Create(this, () => Dialogs.Close(request, true)));
        builder.AddContent(22, request.OkText);
        builder.CloseElement();
        if (request.CancelText != null)
        {
            builder.OpenElement(23, "button");
            builder.AddAttribute(24, "type", "button");
            builder.AddAttribute(25, "class", "k-button");
            builder.AddAttribute(26, "onclick", EventCallback.Factory.Create(this, () => Dialogs.Close(request, false)));
            builder.AddContent(27, request.CancelText);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    public void Dispose()
    {
        if (subscribed != null) subscribed.Changed -= OnChanged;
    }
}
