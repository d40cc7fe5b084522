// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>Lists every validation message of the cascaded EditContext.</summary>
public class TelerikValidationSummary : ComponentBase, IDisposable
{
    private readonly ValidationStateListener _validation;

    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    public TelerikValidationSummary() => _validation = new(() => InvokeAsync(StateHasChanged));

    protected override void OnParametersSet() => _validation.Follow(CascadedEditContext);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var messages = CascadedEditContext?.GetValidationMessages().ToList();
        if (messages is null || messages.Count == 0)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-validation-summary k-messagebox k-messagebox-error");
        builder.AddAttribute(2, "role", "alert");
        builder.OpenElement(3, "ul");
        builder.AddAttribute(4, "class", "validation-errors");
        foreach (var message in messages)
        {
            builder.OpenElement(5, "li");
            builder.AddAttribute(6, "class", "validation-message");
            builder.AddContent(7, message);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    public void Dispose() => _validation.Dispose();
}
