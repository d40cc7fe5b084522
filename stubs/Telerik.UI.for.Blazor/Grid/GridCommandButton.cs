// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.SvgIcons;

namespace Telerik.Blazor.Components;

/// <summary>
/// A button of the grid's toolbar or of a command column. A click raises <see cref="OnClick"/> first and then,
/// unless cancelled, the built-in <see cref="Command"/> ("Add", "Delete", "ExcelExport") of the nearest grid;
/// other command names raise the grid's OnCommand.
/// </summary>
public class GridCommandButton : ComponentBase
{
    [CascadingParameter] internal IGridHost? Host { get; set; }
    [CascadingParameter] internal GridRowContext? Row { get; set; }

    [Parameter] public string? Command { get; set; }

    /// <summary>An <see cref="SvgIcon"/> or a string of CSS classes (e.g. Font Awesome).</summary>
    [Parameter] public object? Icon { get; set; }

    [Parameter] public string? Size { get; set; }
    [Parameter] public EventCallback<GridCommandEventArgs> OnClick { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>The row of this button, when it sits in a command cell of its own grid.</summary>
    private GridRowContext? OwnRow => Row is not null && ReferenceEquals(Row.Host, Host) ? Row : null;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var command = string.IsNullOrEmpty(Command) ? "custom" : Command.ToLowerInvariant();
        var css = "k-button k-button-solid k-button-solid-base k-rounded-md "
            + (Size == "sm" ? "k-button-sm" : Size == "lg" ? "k-button-lg" : "k-button-md")
            + $" k-grid-{command}-command";
        if (ChildContent is null && Icon is not null)
        {
            css += " k-icon-button";
        }

        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", css);
        if (ChildContent is null && !string.IsNullOrEmpty(Command))
        {
            builder.AddAttribute(3, "title", Command);
        }
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClickAsync));
        switch (Icon)
        {
            case null:
                break;
            case string classes:
                builder.OpenElement(5, "i");
                builder.AddAttribute(6, "class", classes);
                builder.CloseElement();
                break;
            default:
                var name = Icon is SvgIcon svg ? svg.Name : Icon.ToString();
                builder.OpenElement(7, "span");
                builder.AddAttribute(8, "class", $"k-icon k-svg-icon k-svg-i-{name} k-button-icon");
                builder.AddAttribute(9, "aria-hidden", "true");
                builder.CloseElement();
                break;
        }
        if (ChildContent is not null)
        {
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "class", "k-button-text");
            builder.AddContent(12, ChildContent);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private async Task ClickAsync(MouseEventArgs _)
    {
        var row = OwnRow;
        var args = new GridCommandEventArgs { Item = row?.Item! };
        if (OnClick.HasDelegate)
        {
            await OnClick.InvokeAsync(args);
        }
        if (args.IsCancelled || Host is null)
        {
            return;
        }
        await Host.ExecuteCommandAsync(Command, row, args);
    }
}
