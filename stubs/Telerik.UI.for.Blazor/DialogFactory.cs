// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Components receive it as a cascading value; TelerikRootComponent creates, cascades and renders it.
namespace Telerik.Blazor;

public class DialogFactory
{
    internal sealed class Request
    {
        public required string Text { get; init; }
        public required string Title { get; init; }
        public string OkText { get; init; } = "OK";
        public string? CancelText { get; init; }
        public TaskCompletionSource<bool> Result { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
    }

    private readonly List<Request> pending = new();

    /// <summary>Raised when a dialog opens or closes; TelerikRootComponent re-renders on it.</summary>
    internal event Action? Changed;

    /// <summary>The dialog shown now (the oldest still open), or null.</summary>
    internal Request? Current => pending.Count > 0 ? pending[0] : null;

    /// <summary>Shows a modal with the text and an OK button; completes when the user clicks OK.</summary>
    public virtual Task AlertAsync(string text, string title)
        => Open(new Request { Text = text, Title = title });

    /// <summary>Shows a modal with two buttons; returns true for OK, false for Cancel.</summary>
    public virtual Task<bool> ConfirmAsync(string text, string title, string okText = "OK", string cancelText = "Abbrechen")
        => Open(new Request { Text = text, Title = title, OkText = okText, CancelText = cancelText });

    private Task<bool> Open(Request request)
    {
        pending.Add(request);
        Changed?.Invoke();
        return request.Result.Task;
    }

    internal void Close(Request request, bool result)
    {
        if (!pending.Remove(request)) return;
        Changed?.Invoke();
        request.Result.TrySetResult(result);
    }
}
