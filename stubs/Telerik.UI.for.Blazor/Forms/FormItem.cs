// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// One field of a <see cref="TelerikForm"/>. With a <see cref="Template"/> it renders only the template
/// (plus <see cref="Hint"/>); <see cref="Field"/> is then not reflected on. Without one it renders a label
/// and an editor for <c>EditContext.Model.&lt;Field&gt;</c> chosen by the property type.
/// </summary>
public class FormItem : ComponentBase, IDisposable
{
    private readonly ValidationStateListener _validation;

    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }
    [CascadingParameter] private FormLayoutContext? Layout { get; set; }

    [Parameter] public string? Field { get; set; }
    [Parameter] public string? LabelText { get; set; }
    [Parameter] public string? Hint { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public int ColSpan { get; set; }
    [Parameter] public RenderFragment? Template { get; set; }

    private bool ShowsInlineMessages =>
        Template is null && CascadedEditContext is not null && Layout?.MessageType != FormValidationMessageType.None;

    public FormItem() => _validation = new(() => InvokeAsync(StateHasChanged));

    protected override void OnParametersSet() => _validation.Follow(ShowsInlineMessages ? CascadedEditContext : null);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var columns = Layout?.Columns ?? 1;
        var span = Math.Min(Math.Max(ColSpan, 1), columns);

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-form-field");
        builder.AddAttribute(2, "id", Id);
        builder.AddAttribute(3, "style", span > 1 ? $"grid-column: span {span};" : null);

        if (Template is not null)
        {
            builder.AddContent(4, Template);
        }
        else
        {
            builder.OpenElement(5, "label");
            builder.AddAttribute(6, "class", "k-label k-form-label");
            builder.AddAttribute(7, "for", Field);
            builder.AddContent(8, string.IsNullOrEmpty(LabelText) ? Field : LabelText);
            builder.CloseElement();

            var model = CascadedEditContext?.Model;
            if (model is not null && !string.IsNullOrEmpty(Field))
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "k-form-field-wrap");
                // The editor depends only on the property type here, because this stub has no
                // EditorType parameter, unlike Telerik's FormItem, which lets callers pick the
                // editor.
                builder.AddContent(11, PropertyEditor.For(model, Field, false, StateHasChanged));

                if (ShowsInlineMessages && model.GetType().GetProperty(Field) is not null)
                {
                    foreach (var message in CascadedEditContext!.GetValidationMessages(new FieldIdentifier(model, Field)))
                    {
                        builder.OpenElement(12, "div");
                        builder.AddAttribute(13, "class", "k-form-error k-invalid-msg validation-message");
                        builder.AddContent(14, message);
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
            }
        }

        if (!string.IsNullOrEmpty(Hint))
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "k-form-hint");
            builder.AddContent(17, Hint);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    public void Dispose() => _validation.Dispose();
}
