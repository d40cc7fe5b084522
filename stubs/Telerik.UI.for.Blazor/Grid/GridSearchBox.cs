// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// A text box in the grid's toolbar. The nearest grid keeps the rows where a string-typed column field
/// contains the text (case-insensitive). Typing applies after <see cref="DebounceDelay"/> ms; a change
/// (Enter, blur) applies at once.
/// </summary>
public class GridSearchBox : ComponentBase, IDisposable
{
    [CascadingParameter] internal IGridHost? Host { get; set; }

    [Parameter] public int DebounceDelay { get; set; } = 300;

    private string text = string.Empty;
    private CancellationTokenSource? pending;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "k-grid-search k-searchbox k-input k-input-md k-rounded-md");
        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", "text");
        builder.AddAttribute(4, "class", "k-input-inner");
        // The placeholder is fixed text here; the Telerik search box takes it from the grid's
        // localization.
        builder.AddAttribute(5, "placeholder", "Suchen...");
        builder.AddAttribute(6, "aria-label", "Suchen");
        builder.AddAttribute(7, "value", text);
        builder.AddAttribute(8, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInput));
        builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task OnInput(ChangeEventArgs e)
    {
        text = e.Value?.ToString() ?? string.Empty;
        Cancel();
        if (DebounceDelay <= 0)
        {
            Apply();
            return;
        }

        var cts = pending = new CancellationTokenSource();
        try
        {
            await Task.Delay(DebounceDelay, cts.Token);
        }
        catch (TaskCanceledException)
        {
            return;
        }
        if (!cts.IsCancellationRequested)
        {
            Apply();
        }
    }

    private void OnChange(ChangeEventArgs e)
    {
        text = e.Value?.ToString() ?? string.Empty;
        Cancel();
        Apply();
    }

    private void Apply() => Host?.SetSearch(text);

    private void Cancel()
    {
        pending?.Cancel();
        pending = null;
    }

    void IDisposable.Dispose() => Cancel();
}
