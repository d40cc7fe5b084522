// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Telerik.Blazor.Components;

/// <summary>
/// A plain &lt;button&gt;; <see cref="ButtonType"/> defaults to Submit, <see cref="Enabled"/> = false disables it.
/// </summary>
public class TelerikButton : ComponentBase
{
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
    [Parameter] public object? Icon { get; set; }
    [Parameter] public string? ThemeColor { get; set; }
    [Parameter] public string? FillMode { get; set; }
    [Parameter] public string? Size { get; set; }
    [Parameter] public string? Title { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public ButtonType ButtonType { get; set; } = ButtonType.Submit;
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var fill = string.IsNullOrEmpty(FillMode) ? "solid" : FillMode;
        var color = string.IsNullOrEmpty(ThemeColor) ? "base" : ThemeColor;

        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", ButtonType == ButtonType.Button ? "button" : "submit");
        builder.AddAttribute(2, "id", Id);
        // When Size is empty this stub adds no size class, whereas Telerik's button defaults to
        // medium and renders k-button-md.
        builder.AddAttribute(3, "class", InputHelpers.Css("k-button",
            $"k-button-{fill}", $"k-button-{fill}-{color}",
            string.IsNullOrEmpty(Size) ? null : $"k-button-{Size}",
            ChildContent is null && Icon is not null ? "k-icon-button" : null,
            Enabled ? null : "k-disabled",
            Class));
        builder.AddAttribute(4, "title", Title);
        builder.AddAttribute(5, "disabled", !Enabled);
        builder.AddAttribute(6, "aria-disabled", Enabled ? null : "true");
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
        builder.OpenRegion(8);
        ButtonIcon.Render(builder, Icon);
        builder.CloseRegion();
        if (ChildContent is not null)
        {
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "k-button-text");
            builder.AddContent(11, ChildContent);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private Task HandleClickAsync(MouseEventArgs e) => Enabled ? OnClick.InvokeAsync(e) : Task.CompletedTask;
}
