// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>
/// An <see cref="EditForm"/> with the Telerik form layout: <see cref="FormValidation"/> (validators,
/// summary) inside the form, then <see cref="FormItems"/> in a CSS grid of <see cref="Columns"/>
/// columns, then <see cref="FormButtons"/> or, without them, a submit button of its own.
/// Uses the given <see cref="EditContext"/>, or else <c>new EditContext(Model)</c> (made by EditForm).
/// </summary>
public class TelerikForm : ComponentBase
{
    [Parameter] public object? Model { get; set; }
    [Parameter] public EditContext? EditContext { get; set; }
    [Parameter] public EventCallback<EditContext> OnValidSubmit { get; set; }
    [Parameter] public EventCallback<EditContext> OnInvalidSubmit { get; set; }
    [Parameter] public EventCallback<EditContext> OnSubmit { get; set; }

    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Size { get; set; }
    [Parameter] public string? ColumnSpacing { get; set; }
    [Parameter] public int Columns { get; set; }
    [Parameter] public FormValidationMessageType ValidationMessageType { get; set; }

    [Parameter] public RenderFragment? FormValidation { get; set; }
    [Parameter] public RenderFragment? FormItems { get; set; }
    [Parameter] public RenderFragment? FormButtons { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        if (EditContext is not null)
        {
            builder.AddComponentParameter(1, nameof(EditForm.EditContext), EditContext);
        }
        else
        {
            builder.AddComponentParameter(2, nameof(EditForm.Model), Model);
        }

        // EditForm forbids OnSubmit together with OnValidSubmit/OnInvalidSubmit; no caller sets both kinds.
        if (OnSubmit.HasDelegate)
        {
            builder.AddComponentParameter(3, nameof(EditForm.OnSubmit), OnSubmit);
        }
        else
        {
            if (OnValidSubmit.HasDelegate)
            {
                builder.AddComponentParameter(4, nameof(EditForm.OnValidSubmit), OnValidSubmit);
            }
            if (OnInvalidSubmit.HasDelegate)
            {
                builder.AddComponentParameter(5, nameof(EditForm.OnInvalidSubmit), OnInvalidSubmit);
            }
        }

        builder.AddAttribute(6, "id", Id);
        builder.AddAttribute(7, "class", InputHelpers.Css("k-form", string.IsNullOrEmpty(Size) ? null : "k-form-" + Size, Class));
        builder.AddAttribute(8, "style", InputHelpers.WidthStyle(Width));
        builder.AddComponentParameter(9, nameof(EditForm.ChildContent), (RenderFragment<EditContext>)(_ => RenderContent));
        builder.CloseComponent();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        builder.AddContent(0, FormValidation);

        builder.OpenComponent<CascadingValue<FormLayoutContext>>(1);
        builder.AddComponentParameter(2, "Value", new FormLayoutContext(Columns, ValidationMessageType));
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(items =>
        {
            items.OpenElement(0, "div");
            items.AddAttribute(1, "class", "k-form-layout k-grid");
            items.AddAttribute(2, "style", FormLayoutContext.GridStyle(Columns, ColumnSpacing));
            items.AddContent(3, FormItems);
            items.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "k-form-buttons");
        if (FormButtons is not null)
        {
            builder.AddContent(6, FormButtons);
        }
        else
        {
            builder.OpenElement(7, "button");
            builder.AddAttribute(8, "type", "submit");
            builder.AddAttribute(9, "class", "k-button k-button-solid k-button-solid-primary k-form-submit");
            builder.AddContent(10, "Absenden");
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
