/*
 * Renders one Font Awesome `i` element whose class string is built from IconClass, an optional
 * size class and optional `ms-`/`me-` margin classes. BuildRenderTree reads the computed CssClass
 * on each render, so parameter changes show on the next render. A non-null Class wraps the icon in
 * a span, and a non-blank Title becomes a tooltip attribute.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;

public class FontAwesomeIcon : ComponentBase
{
    [Parameter, EditorRequired]
    public string IconClass { get; set; }
    [Parameter]
    public string Title { get; set; }
    [Parameter]
    public int? MarginStart { get;  set; }
    [Parameter]
    public int? MarginEnd { get; set; }
    [Parameter]
    public bool? IsLarge { get; set; }
    [Parameter]
    public string Class { get; set; }

    [Parameter]
    public IconSize? Size { get; set; }

    /// <summary>
    /// Joins the four parts with spaces and trims only the end, so an empty part in the middle
    /// leaves a double space; e.g. Size LG and MarginEnd 3 give "&lt;IconClass&gt; fa-lg  me-3".
    /// </summary>
    private string CssClass { get { return $"{IconClass} {size} {marginStart} {marginEnd}".TrimEnd(); } }
    private string marginStart { get
        {
            return MarginStart != null ? $"ms-{MarginStart}" : "";
        }
    }
    private string marginEnd
    {
        get
        {
            return MarginEnd != null ? $"me-{MarginEnd}" : "";
        }
    }
    private string? size
    {
        get
        {
            // An explicit Size takes precedence over IsLarge; IsLarge true yields fa-lg only when
            // Size is null, and IsLarge false or null falls through to the empty string.
            if (Size == null && IsLarge != null && IsLarge==true) { return "fa-lg"; }
            if (Size == null) { return ""; }
            // Maps the enum to the fa- suffix, e.g. XXS gives fa-2xs and XL gives fa-xl.
            return "fa-" + Size switch
            {
                IconSize.XXS => "2xs",
                IconSize.XS => "xs",
                IconSize.SM => "sm",
                IconSize.M => "",
                IconSize.LG => "lg",
                IconSize.XL => "xl",
                IconSize.XXL => "2xl",
                _ => ""
            };
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A non-null Class, even an empty one, adds the wrapping span; each branch uses its own
        // sequence numbers so the diff treats the four shapes as distinct.
        if (Class != null)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", Class);
            if (!string.IsNullOrWhiteSpace(Title))
            {
                builder.OpenElement(2, "i");
                builder.AddAttribute(3, "class", CssClass);
                builder.AddAttribute(4, "title", Title);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(5, "i");
                builder.AddAttribute(6, "class", CssClass);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        else if (!string.IsNullOrWhiteSpace(Title))
        {
            builder.OpenElement(7, "i");
            builder.AddAttribute(8, "class", CssClass);
            builder.AddAttribute(9, "title", Title);
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(10, "i");
            builder.AddAttribute(11, "class", CssClass);
            builder.CloseElement();
        }
    }

    public enum IconSize
    {
        XXS,
        XS,
        SM,
        M,
        LG,
        XL,
        XXL
    }
}
