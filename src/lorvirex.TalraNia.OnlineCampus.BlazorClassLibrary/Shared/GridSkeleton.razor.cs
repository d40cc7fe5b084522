/*
 * Draws a placeholder table of Telerik text skeletons while content loads, shrinking to 5 rows by
 * 2 columns when a media query reports a small viewport. The TelerikMediaQuery callback sets
 * isSmallDown, and because it is an EventCallback bound to this component, the change re-renders
 * it and rebuilds the table with the new Rows and Columns.
 */
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;

public class GridSkeleton : ComponentBase
{
    [Parameter] public int RowsCount { get; set; } = 10;

    [Parameter] public int ColumnsCount { get; set; } = 5;
    /// <summary>
    /// On small screens the RowsCount and ColumnsCount parameters are ignored; e.g. the defaults of
    /// 10 by 5 become 5 by 2.
    /// </summary>
    private int Columns => isSmallDown ? 2 : ColumnsCount;
    private int Rows { 
        get => isSmallDown ?  5 : RowsCount;
    }
    /// <summary>
    /// Starts false, so the first render uses the full parameter sizes until the media query
    /// reports a match.
    /// </summary>
    private bool isSmallDown { get; set;}

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikMediaQuery>(0);
        builder.AddComponentParameter(1, "Media", WindowBreakPoints.SmallDown);
        builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<bool>(this, matches => isSmallDown = matches));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n");
        builder.OpenElement(4, "table");
        builder.AddAttribute(5, "class", "k-grid vh-100");
        // The loops reuse fixed sequence numbers on every iteration, which is how the render tree
        // diff expects repeated content; a count of zero or less renders an empty table.
        for (int row = 1; row <= Rows; row++)
        {
            builder.OpenElement(6, "tr");
            builder.AddAttribute(7, "class", "skeleton-table-row");
            for (int column = 1; column <= Columns; column++)
            {
                builder.OpenElement(8, "td");
                builder.AddAttribute(9, "class", "skeleton-table-col");
                builder.OpenComponent<TelerikSkeleton>(10);
                builder.AddComponentParameter(11, "ShapeType", SkeletonShapeType.Text);
                builder.AddComponentParameter(12, "Width", "100%");
                builder.AddComponentParameter(13, "Height", "50px");
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(14, "\r\n\r\n\r\n");
        // Each row is a flex container, so cells start from a 33% basis and flex shrinks them when
        // more than three share a row.
        builder.AddMarkupContent(15, "<style>\r\n    .skeleton-table-row {\r\n        height: 60px;\r\n        display: flex;\r\n        justify-content: space-evenly;\r\n    }\r\n\r\n    .skeleton-table-col {\r\n        height: 60px;\r\n        flex-basis: 33%;\r\n    }\r\n</style>");
    }
}
