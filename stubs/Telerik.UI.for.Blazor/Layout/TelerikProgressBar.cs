// Stand-in for Telerik UI for Blazor, written from the library's callers.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>A bar filled to Value/Max. ChildContent holds the ProgressBarLabel; without it the percentage is shown.</summary>
public class TelerikProgressBar : ComponentBase
{
    [Parameter] public double Value { get; set; }
    [Parameter] public double Max { get; set; } = 100;
    [Parameter] public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// This stub always draws a determinate horizontal bar, while Telerik's ProgressBar also offers
    /// an Indeterminate mode and a vertical Orientation.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var percent = Max > 0 ? Math.Clamp(Value / Max * 100, 0, 100) : 0;
        var width = percent.ToString("0.##", CultureInfo.InvariantCulture);

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-progressbar k-progressbar-horizontal");
        builder.AddAttribute(2, "role", "progressbar");
        builder.AddAttribute(3, "aria-valuemin", "0");
        builder.AddAttribute(4, "aria-valuemax", Max.ToString(CultureInfo.InvariantCulture));
        builder.AddAttribute(5, "aria-valuenow", Value.ToString(CultureInfo.InvariantCulture));
        builder.AddAttribute(6, "style", "position:relative");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "k-progressbar-value k-selected");
        builder.AddAttribute(9, "style", $"width:{width}%");
        builder.CloseElement();

        builder.OpenElement(10, "span");
        builder.AddAttribute(11, "class", "k-progress-status-wrap");
        builder.AddAttribute(12, "style", "position:absolute;inset:0;display:flex;align-items:center;justify-content:center");
        if (ChildContent is not null) builder.AddContent(13, ChildContent);
        else builder.AddContent(14, $"{width}%");
        builder.CloseElement();

        builder.CloseElement();
    }
}

/// <summary>The bar's label: Template replaces the text. Position is accepted and not used (always centered).</summary>
public class ProgressBarLabel : ComponentBase
{
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter] public ProgressBarLabelPosition Position { get; set; }
    [Parameter] public RenderFragment? Template { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible) return;
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "k-progress-status");
        builder.AddContent(2, Template);
        builder.CloseElement();
    }
}
