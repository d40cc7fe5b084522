// Stand-in for Telerik UI for Blazor, written from the library's callers.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>
/// A simple meter instead of an arc: the first pointer's Value within the scale's Min–Max, drawn in the pointer's Color,
/// with the ArcGaugeCenterLabel template below it. Scale, pointers and label register through a cascade.
/// </summary>
public class TelerikArcGauge : ComponentBase
{
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Height { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    internal readonly ChildList<ArcGaugePointer> Pointers = new();
    internal ArcGaugeScale? Scale { get; set; }
    internal ArcGaugeCenterLabel? CenterLabel { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        Pointers.BeginPass();
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-gauge k-arcgauge");
        builder.AddAttribute(2, "style", Css.Style(("width", Width), ("height", Height)));
        builder.OpenComponent<CascadingValue<TelerikArcGauge>>(3);
        builder.AddComponentParameter(4, "Value", this);
        builder.AddComponentParameter(5, "IsFixed", true);
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(b =>
        {
            b.AddContent(0, ChildContent); // scale, pointers and label register here
            b.OpenComponent<LateRender>(1); // last, so that it renders after ArcGaugePointers has passed its pointers their values
            b.AddComponentParameter(2, "ChildContent", (RenderFragment)RenderGauge);
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderGauge(RenderTreeBuilder builder)
    {
        var pointers = Pointers.Items;
        var min = Scale?.Min ?? 0;
        var max = Scale?.Max ?? 100;
        var first = pointers.Count > 0 ? pointers[0] : null;
        var value = first?.Value ?? min;
        var percent = max > min ? Math.Clamp((value - min) / (max - min) * 100, 0, 100) : 0;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-arcgauge-meter");
        builder.AddAttribute(2, "style", "height:6px;background:#e0e0e0;border-radius:3px;overflow:hidden");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "k-arcgauge-value");
        builder.AddAttribute(5, "style", Css.Style(("height", "100%"),
            ("width", percent.ToString("0.##", CultureInfo.InvariantCulture) + "%"), ("background", first?.Color ?? "currentColor")));
        builder.CloseElement();
        builder.CloseElement();

        if (CenterLabel?.Template is { } template)
        {
            var context = new GaugeCenterLabelTemplateContext
            {
                Pointers = pointers.Select(p => new GaugeCenterLabelTemplateContext.PointerValue { Value = p.Value }).ToList()
            };
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "k-arcgauge-label");
            builder.AddContent(8, template(context));
            builder.CloseElement();
        }
    }
}

public class ArcGaugeScales : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}

public class ArcGaugeScale : ComponentBase, IDisposable
{
    [CascadingParameter] private TelerikArcGauge? Gauge { get; set; }

    /// <summary>
    /// Min and Max are the only scale settings this stub takes. The library's scale also sets the
    /// arc's start and end angles and its colour ranges.
    /// </summary>
    [Parameter] public double? Min { get; set; }
    [Parameter] public double? Max { get; set; }

    protected override void OnParametersSet()
    {
        if (Gauge is not null) Gauge.Scale = this;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) { }

    public void Dispose()
    {
        if (Gauge is not null && ReferenceEquals(Gauge.Scale, this)) Gauge.Scale = null;
    }
}

public class ArcGaugePointers : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}

public class ArcGaugePointer : ComponentBase, IDisposable
{
    [CascadingParameter] private TelerikArcGauge? Gauge { get; set; }

    [Parameter] public double? Value { get; set; }
    [Parameter] public string? Color { get; set; }

    protected override void OnParametersSet() => Gauge?.Pointers.Touch(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder) { }

    public void Dispose() => Gauge?.Pointers.Remove(this);
}

public class ArcGaugeCenterLabel : ComponentBase, IDisposable
{
    [CascadingParameter] private TelerikArcGauge? Gauge { get; set; }

    [Parameter] public RenderFragment<GaugeCenterLabelTemplateContext>? Template { get; set; }

    protected override void OnParametersSet()
    {
        if (Gauge is not null) Gauge.CenterLabel = this;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) { }

    public void Dispose()
    {
        if (Gauge is not null && ReferenceEquals(Gauge.CenterLabel, this)) Gauge.CenterLabel = null;
    }
}

/// <summary>The context of ArcGaugeCenterLabel.Template: the pointers' values in declaration order.</summary>
public class GaugeCenterLabelTemplateContext
{
    public List<PointerValue> Pointers { get; set; } = new();

    public class PointerValue
    {
        public double? Value { get; set; }
    }
}
