// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components.Forms;

namespace Telerik.Blazor.Components;

/// <summary>
/// Follows the validation state of one EditContext and calls <c>changed</c> when its messages change
/// (the validation message, the summary and the generated form items re-render on it).
/// </summary>
internal sealed class ValidationStateListener(Action changed) : IDisposable
{
    private EditContext? _subscribed;

    /// <summary>Listens to <paramref name="editContext"/> from now on; null stops listening.</summary>
    public void Follow(EditContext? editContext)
    {
        if (ReferenceEquals(_subscribed, editContext))
        {
            return;
        }

        Dispose();
        _subscribed = editContext;
        if (_subscribed is not null)
        {
            _subscribed.OnValidationStateChanged += HandleValidationStateChanged;
        }
    }

    private void HandleValidationStateChanged(object? sender, ValidationStateChangedEventArgs e) => changed();

    public void Dispose()
    {
        if (_subscribed is not null)
        {
            _subscribed.OnValidationStateChanged -= HandleValidationStateChanged;
            _subscribed = null;
        }
    }
}
