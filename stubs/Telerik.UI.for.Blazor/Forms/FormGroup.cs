// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>A fieldset with <see cref="LabelText"/> as legend; its items lay out in <see cref="Columns"/> columns.</summary>
public class FormGroup : ComponentBase
{
    [CascadingParameter] private FormLayoutContext? Layout { get; set; }

    [Parameter] public int Columns { get; set; }
    [Parameter] public string? ColumnSpacing { get; set; }
    [Parameter] public string? LabelText { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "fieldset");
        builder.AddAttribute(1, "class", "k-form-fieldset");
        // a group spans the whole row of the form
        builder.AddAttribute(2, "style", "grid-column: 1 / -1; min-width: 0;");
        if (!string.IsNullOrEmpty(LabelText))
        {
            builder.OpenElement(3, "legend");
            builder.AddAttribute(4, "class", "k-form-legend");
            builder.AddContent(5, LabelText);
            builder.CloseElement();
        }

        builder.OpenComponent<CascadingValue<FormLayoutContext>>(6);
        builder.AddComponentParameter(7, "Value", new FormLayoutContext(Columns, Layout?.MessageType ?? FormValidationMessageType.Inline));
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(items =>
        {
            items.OpenElement(0, "div");
            items.AddAttribute(1, "class", "k-form-layout k-grid");
            items.AddAttribute(2, "style", FormLayoutContext.GridStyle(Columns, ColumnSpacing));
            items.AddContent(3, ChildContent);
            items.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
