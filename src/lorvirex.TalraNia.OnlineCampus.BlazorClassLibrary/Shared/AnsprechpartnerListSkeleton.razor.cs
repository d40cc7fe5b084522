/*
 * Renders placeholder skeleton shapes for a list of contact entries, picking one of two layouts
 * from a screen-size media query. A TelerikMediaQuery reports whether the
 * WindowBreakPoints.SmallDown query matches, and its callback stores the answer in isSmallDown.
 * Because that callback is bound to this component, the component renders again with the other
 * layout. On narrow screens each item is a compact row of an avatar, a text bar and three small
 * circles. Otherwise each item is a 250px wide card with a square image placeholder, a title bar,
 * a separator and three circles, and AnzahlItems sets how many items either layout repeats.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;

public class AnsprechpartnerListSkeleton : ComponentBase
{
    [Inject]
    FontAwesomeIconClasses fontawesome { get; set; }

    /// <summary>
    /// Number of placeholder items each layout repeats, 8 unless set. If it is null, the lifted
    /// comparison i &lt; AnzahlItems is false, so neither loop runs: the narrow layout then renders
    /// only the media query, and the wide layout renders an empty row div. Zero or a negative value
    /// behaves the same way.
    /// </summary>
    [Parameter]
    public int? AnzahlItems { get; set; } = 8;

    /// <summary>
    /// Set only by the media query callback. It starts false, so the card layout is rendered until
    /// the query reports a match.
    /// </summary>
    private bool isSmallDown { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikMediaQuery>(0);
        builder.AddComponentParameter(1, "Media", WindowBreakPoints.SmallDown);
        // Creating the callback with this as receiver makes Blazor re-render this component after
        // isSmallDown changes, which is what swaps the layout.
        builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<bool>(this, matches => { isSmallDown = matches; }));
        builder.CloseComponent();

        if (isSmallDown)
        {
            // Each pass emits the same sequence numbers, so on re-render the renderer matches
            // items by their order, and a changed AnzahlItems adds or removes items at the end.
            for (int i = 0; i < AnzahlItems; i++)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "contact");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "k-hstack");
                builder.OpenComponent<TelerikAvatar>(7);
                builder.AddComponentParameter(8, "Type", AvatarType.Icon);
                builder.AddComponentParameter(9, "Size", "lg");
                builder.AddComponentParameter(10, "Rounded", "full");
                // The avatar's content is a rectangle skeleton sized 100% in both directions, so
                // it fills the avatar.
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(avatar =>
                {
                    avatar.OpenComponent<TelerikSkeleton>(12);
                    avatar.AddComponentParameter(13, "ShapeType", SkeletonShapeType.Rectangle);
                    avatar.AddComponentParameter(14, "Width", "100%");
                    avatar.AddComponentParameter(15, "Height", "100%");
                    avatar.CloseComponent();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(16, "\r\n                \r\n                ");
                builder.OpenElement(17, "div");
                builder.OpenComponent<TelerikSkeleton>(18);
                builder.CloseComponent();
                builder.AddMarkupContent(19, "\r\n                    ");
                builder.OpenElement(20, "div");
                builder.OpenComponent<TelerikSkeleton>(21);
                builder.AddComponentParameter(22, "ShapeType", SkeletonShapeType.Circle);
                builder.AddComponentParameter(23, "Width", "20px");
                builder.AddComponentParameter(24, "Height", "20px");
                builder.AddComponentParameter(25, "Class", "mt-2 d-inline-block");
                builder.CloseComponent();
                builder.AddMarkupContent(26, "\r\n                        ");
                builder.OpenComponent<TelerikSkeleton>(27);
                builder.AddComponentParameter(28, "ShapeType", SkeletonShapeType.Circle);
                builder.AddComponentParameter(29, "Width", "20px");
                builder.AddComponentParameter(30, "Height", "20px");
                builder.AddComponentParameter(31, "Class", "mt-2 d-inline-block");
                builder.CloseComponent();
                builder.AddMarkupContent(32, "\r\n                        ");
                builder.OpenComponent<TelerikSkeleton>(33);
                builder.AddComponentParameter(34, "ShapeType", SkeletonShapeType.Circle);
                builder.AddComponentParameter(35, "Width", "20px");
                builder.AddComponentParameter(36, "Height", "20px");
                builder.AddComponentParameter(37, "Class", "mt-2 d-inline-block");
                builder.CloseComponent();
                // These four closes end, innermost first, the circles' div (20), the text div
                // (17), the k-hstack div (5) and the contact div (3); the avatar was already
                // closed by its own CloseComponent.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            // Returning here keeps the narrow layout from also emitting the card layout below.
            return;
        }

        builder.OpenElement(38, "div");
        // The row wrapper is opened once around the loop, so all cards share one row, which
        // scrolls through overflow-auto when its content is too large.
        builder.AddAttribute(39, "class", "row justify-content-start align-top align-content-start overflow-auto");
        for (int i = 0; i < AnzahlItems; i++)
        {
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "mb-4");
            builder.AddAttribute(42, "style", "width:250px;");
            builder.OpenComponent<TelerikCard>(43);
            builder.AddComponentParameter(44, "Orientation", CardOrientation.Vertical);
            // Nested content is built through separate RenderFragment lambdas (card, body, title,
            // stack), each writing into its child component's own content, so their sequence
            // numbers only need to be distinct within that fragment.
            builder.AddAttribute(45, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenElement(46, "div");
                card.AddAttribute(47, "class", "d-flex justify-content-center p-2");
                card.OpenComponent<TelerikSkeleton>(48);
                card.AddComponentParameter(49, "ShapeType", SkeletonShapeType.Rectangle);
                card.AddComponentParameter(50, "Width", "125px");
                card.AddComponentParameter(51, "Height", "125px");
                card.CloseComponent();
                card.CloseElement();
                card.AddMarkupContent(52, "\r\n                    ");
                card.OpenComponent<CardBody>(53);
                card.AddAttribute(54, "ChildContent", (RenderFragment)(body =>
                {
                    body.OpenComponent<CardTitle>(55);
                    body.AddAttribute(56, "ChildContent", (RenderFragment)(title =>
                    {
                        title.OpenComponent<TelerikSkeleton>(57);
                        title.CloseComponent();
                    }));
                    body.CloseComponent();
                    body.AddMarkupContent(58, "\r\n                        ");
                    body.OpenComponent<CardSeparator>(59);
                    body.CloseComponent();
                    body.AddMarkupContent(60, "\r\n                        ");
                    body.OpenElement(61, "div");
                    body.AddAttribute(62, "class", "mt-3");
                    body.OpenComponent<TelerikStackLayout>(63);
                    body.AddComponentParameter(64, "Orientation", StackLayoutOrientation.Horizontal);
                    body.AddComponentParameter(65, "HorizontalAlign", StackLayoutHorizontalAlign.Left);
                    body.AddComponentParameter(66, "Spacing", "4px");
                    // Three 20px circles in a horizontal stack with 4px spacing match the three
                    // circles of the narrow layout.
                    body.AddAttribute(67, "ChildContent", (RenderFragment)(stack =>
                    {
                        stack.OpenComponent<TelerikSkeleton>(68);
                        stack.AddComponentParameter(69, "ShapeType", SkeletonShapeType.Circle);
                        stack.AddComponentParameter(70, "Width", "20px");
                        stack.AddComponentParameter(71, "Height", "20px");
                        stack.CloseComponent();
                        stack.AddMarkupContent(72, "\r\n                                ");
                        stack.OpenComponent<TelerikSkeleton>(73);
                        stack.AddComponentParameter(74, "ShapeType", SkeletonShapeType.Circle);
                        stack.AddComponentParameter(75, "Width", "20px");
                        stack.AddComponentParameter(76, "Height", "20px");
                        stack.CloseComponent();
                        stack.AddMarkupContent(77, "\r\n                                ");
                        stack.OpenComponent<TelerikSkeleton>(78);
                        stack.AddComponentParameter(79, "ShapeType", SkeletonShapeType.Circle);
                        stack.AddComponentParameter(80, "Width", "20px");
                        stack.AddComponentParameter(81, "Height", "20px");
                        stack.CloseComponent();
                    }));
                    body.CloseComponent();
                    body.CloseElement();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
