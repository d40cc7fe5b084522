/*
 * Renders a bordered heading bar with a title on the left and a small close button on the right;
 * the button raises the parent's OnClose callback. Both parts sit in a horizontal stack stretched
 * to full width. The title gets at least 275px and the button a fixed 40px column.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;

public class ClosableHeader : ComponentBase
{
    [Inject] FontAwesomeIconClasses fontawesome { get; set; }
    [Parameter] [EditorRequired] public string Titel { get; set; }
    [Parameter] [EditorRequired] public EventCallback OnClose { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikStackLayout>(0);
        builder.AddComponentParameter(1, "Orientation", StackLayoutOrientation.Horizontal);
        builder.AddComponentParameter(2, "Class", "k-text-primary border rounded shadow-sm p-2 mb-2");
        builder.AddComponentParameter(3, "VerticalAlign", StackLayoutVerticalAlign.Bottom);
        builder.AddComponentParameter(4, "HorizontalAlign", StackLayoutHorizontalAlign.Stretch);
        builder.AddComponentParameter(5, "Width", "100%");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(stack =>
        {
            stack.OpenElement(7, "div");
            stack.AddAttribute(8, "style", "min-width:275px;");
            stack.AddAttribute(9, "class", "fs-3 fs-md-4 fs-sm-4");
            // AddContent writes Titel as text, so any markup in it is shown escaped rather than
            // rendered, and a null title leaves the div empty.
            stack.AddContent(10, Titel);
            stack.CloseElement();
            stack.AddMarkupContent(11, "\r\n    ");
            stack.OpenElement(12, "div");
            stack.AddAttribute(13, "style", "width:40px;");
            stack.OpenElement(14, "div");
            // float-end pushes the button to the right edge of its 40px column.
            stack.AddAttribute(15, "class", "float-end");
            stack.OpenComponent<TelerikButton>(16);
            stack.AddComponentParameter(17, "FillMode", "solid");
            stack.AddComponentParameter(18, "Size", "sm");
            stack.AddComponentParameter(19, "Icon", fontawesome.X);
            // OnClose takes no argument, so it is adapted into the EventCallback<MouseEventArgs>
            // the button expects; the click's mouse data is not passed on.
            stack.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClose));
            stack.CloseComponent();
            stack.CloseElement();
            stack.CloseElement();
        }));
        builder.CloseComponent();
    }
}
