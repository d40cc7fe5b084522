// Stand-in for Telerik UI for Blazor, written from the library's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.LayoutStandIn;

namespace Telerik.Blazor.Components;

/// <summary>A card: &lt;div class="k-card"&gt; with its parts as ChildContent.</summary>
public class TelerikCard : ComponentBase
{
    [Parameter] public CardOrientation Orientation { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Orientation == CardOrientation.Horizontal ? "k-card k-card-horizontal" : "k-card k-card-vertical");
        builder.AddAttribute(2, "style", Css.Style(("width", Width)));
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }
}

internal static class CardMarkup
{
    /// <summary>A card part: a &lt;div&gt; with the given classes around the content.</summary>
    public static void Part(RenderTreeBuilder builder, string cssClass, RenderFragment? content)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", cssClass);
        builder.AddContent(2, content);
        builder.CloseElement();
    }
}

public class CardHeader : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => CardMarkup.Part(builder, "k-card-header", ChildContent);
}

public class CardBody : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => CardMarkup.Part(builder, "k-card-body", ChildContent);
}

public class CardActions : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => CardMarkup.Part(builder, "k-card-actions", ChildContent);
}

public class CardFooter : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => CardMarkup.Part(builder, "k-card-footer", ChildContent);
}

public class CardSubTitle : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => CardMarkup.Part(builder, "k-card-subtitle", ChildContent);
}

public class CardTitle : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => CardMarkup.Part(builder, Css.Join("k-card-title", Class), ChildContent);
}

public class CardImage : ComponentBase
{
    [Parameter] public string? Src { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public string? Height { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "img");
        builder.AddAttribute(1, "class", Css.Join("k-card-image", Class));
        builder.AddAttribute(2, "src", Src);
        builder.AddAttribute(3, "alt", "");
        builder.AddAttribute(4, "style", Css.Style(("width", Width), ("height", Height)));
        builder.CloseElement();
    }
}

public class CardSeparator : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "hr");
        builder.AddAttribute(1, "class", "k-card-separator");
        builder.CloseElement();
    }
}
