// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// Shows the cascaded EditContext's messages for <see cref="For"/>; with a <see cref="Template"/>,
/// the template receives them as <c>IEnumerable&lt;string&gt;</c>.
/// </summary>
public class TelerikValidationMessage<TValue> : ComponentBase, IDisposable
{
    private readonly ValidationStateListener _validation;

    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    [Parameter] public Expression<Func<TValue>>? For { get; set; }
    [Parameter] public RenderFragment<IEnumerable<string>>? Template { get; set; }

    public TelerikValidationMessage() => _validation = new(() => InvokeAsync(StateHasChanged));

    protected override void OnParametersSet() => _validation.Follow(CascadedEditContext);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (CascadedEditContext is null || !InputHelpers.TryField(For, out var field))
        {
            return;
        }

        var messages = CascadedEditContext.GetValidationMessages(field).ToList();
        if (messages.Count == 0)
        {
            return;
        }

        if (Template is not null)
        {
            builder.AddContent(0, Template(messages));
            return;
        }

        foreach (var message in messages)
        {
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "k-form-error k-invalid-msg validation-message");
            builder.AddContent(3, message);
            builder.CloseElement();
        }
    }

    public void Dispose() => _validation.Dispose();
}
