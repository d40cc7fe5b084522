// Stand-in for Telerik UI for Blazor, written from the library's callers (see /work/shared/gaps/telerik.md §3.7).
// Wrap the host layout in it: it cascades a DialogFactory (IsFixed) and renders the open dialog.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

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
        builder.CloseElement();

        builder.OpenElement(2, "div");
        builder.SetKey(request);
        builder.AddAttribute(3, "class", "k-window k-dialog");
        builder.AddAttribute(4, "role", "dialog");
        builder.AddAttribute(5, "aria-modal", "true");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "k-window-titlebar");
        builder.OpenElement(8, "span");
        builder.AddAttribute(9, "class", "k-window-title");
        builder.AddContent(10, request.Title);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "k-window-content");
        builder.AddContent(13, request.Text);
        builder.CloseElement();

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "k-dialog-actions");
        builder.OpenElement(16, "button");
        builder.AddAttribute(17, "type", "button");
        builder.AddAttribute(18, "class", "k-button k-button-primary");
        builder.AddAttribute(19, "onclick", EventCallback.Factory.Create(this, () => Dialogs.Close(request, true)));
        builder.AddContent(20, request.OkText);
        builder.CloseElement();
        if (request.CancelText != null)
        {
            builder.OpenElement(21, "button");
            builder.AddAttribute(22, "type", "button");
            builder.AddAttribute(23, "class", "k-button");
            builder.AddAttribute(24, "onclick", EventCallback.Factory.Create(this, () => Dialogs.Close(request, false)));
            builder.AddContent(25, request.CancelText);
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
