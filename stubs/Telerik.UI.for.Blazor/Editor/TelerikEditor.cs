// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// An HTML editor reduced to a &lt;textarea&gt; holding the HTML string: an edit raises ValueChanged and
/// the field notification. <see cref="Tools"/> and <see cref="EditorSettings"/> are accepted; no toolbar is drawn.
/// </summary>
public class TelerikEditor : ComponentBase
{
    [CascadingParameter] private EditContext? CascadedEditContext { get; set; }

    [Parameter] public string? Value { get; set; }
    [Parameter] public EventCallback<string?> ValueChanged { get; set; }
    [Parameter] public Expression<Func<string?>>? ValueExpression { get; set; }

    [Parameter] public List<IEditorTool>? Tools { get; set; }
    [Parameter] public string? Height { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Id { get; set; }
    /// <summary>
    /// EditMode is accepted but never read in this stub, so the textarea renders the same for every
    /// mode. The Telerik editor instead edits inside an iframe or a div depending on this setting.
    /// </summary>
    [Parameter] public EditorEditMode EditMode { get; set; }
    [Parameter] public bool SpellCheck { get; set; } = true;
    [Parameter] public bool Adaptive { get; set; }
    [Parameter] public RenderFragment? EditorSettings { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var invalid = InputHelpers.IsInvalid(CascadedEditContext, ValueExpression);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", InputHelpers.Css("k-editor", invalid ? "k-invalid" : null));
        builder.AddAttribute(2, "style", InputHelpers.Css(InputHelpers.WidthStyle(Width),
            string.IsNullOrWhiteSpace(Height) ? null : $"height: {Height};", "display: flex; flex-direction: column;"));
        builder.AddContent(3, EditorSettings);
        builder.OpenElement(4, "textarea");
        builder.AddAttribute(5, "class", "k-editor-content k-input-inner");
        builder.AddAttribute(6, "id", Id);
        builder.AddAttribute(7, "spellcheck", SpellCheck ? "true" : "false");
        builder.AddAttribute(8, "style", "flex: 1 1 auto; width: 100%; min-height: 8em;");
        builder.AddAttribute(9, "value", Value);
        builder.AddAttribute(10, "aria-invalid", invalid ? "true" : null);
        builder.AddAttribute(11, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputAsync));
        builder.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputAsync));
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task OnInputAsync(ChangeEventArgs e)
    {
        var value = e.Value?.ToString();
        if (string.Equals(value, Value, StringComparison.Ordinal))
        {
            return;
        }
        Value = value;
        await InputHelpers.CommitAsync(ValueChanged, value, ValueExpression, CascadedEditContext);
    }
}
