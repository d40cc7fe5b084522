/*
 * Shows help content either as a clickable icon that opens a Telerik popover or as an inline alert
 * box, depending on TexteType. The popover is always rendered and is anchored by CSS selector to a
 * span carrying the per-instance ButtonId. Only the InfoIcon branch renders that span, and its
 * click handler calls Show on the captured popover reference. OnInitialized supplies the default
 * information icon before the first render, so both branches have an icon class.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.SvgIcons;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;

public class InfoBox : ComponentBase
{
    [Inject] private FontAwesomeIconClasses fontawesome { get; set; }
    [Parameter] public RenderFragment Content { get; set; }
    [Parameter] public A1TexteType TexteType { get; set; }
    [Parameter] public string InfoIconText { get; set; }
    [Parameter] public StackLayoutOrientation StackLayoutOrientation { get; set; }

    [Parameter] public bool ShowIcon { get; set; } = true;
    [Parameter] public string IconClass { get; set; }
    /// <summary>
    /// Assigned by the reference capture during rendering, so it is null until the first render
    /// completes; ClosePopover and InfoClick depend on it.
    /// </summary>
    private TelerikPopover PopoverRef { get; set; }
    /// <summary>
    /// A GUID in N format (32 hex digits, no hyphens) keeps the id unique per instance and usable
    /// in the #id selector, so several InfoBoxes on one page each open their own popover.
    /// </summary>
    private string ButtonId { get; } = "infoTextButton" + Guid.NewGuid().ToString("N");

    protected override void OnInitialized()
    {
        // OnInitialized runs only once, so the default applies only when the first parameter set
        // leaves IconClass null or empty.
        if(string.IsNullOrEmpty(IconClass))
        {
            IconClass = fontawesome.Information;
        }

    }
    private void ClosePopover()
    {
        PopoverRef.Hide();
    }
    private void InfoClick()
    {
        PopoverRef.Show();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikPopover>(0);
        builder.AddComponentParameter(1, "AnimationType", AnimationType.SlideRight);
        builder.AddComponentParameter(2, "AnchorSelector", "#" + ButtonId);
        builder.AddComponentParameter(3, "Collision", PopoverCollision.Fit);
        builder.AddComponentParameter(4, "Offset", 20d);
        builder.AddComponentParameter(5, "Position", PopoverPosition.Bottom);
        builder.AddComponentParameter(6, "ShowCallout", false);
        builder.AddComponentParameter(7, "Width", "300px");
        builder.AddComponentParameter(8, "ShowOn", (PopoverShowOn?)PopoverShowOn.Click);
        // The popover receives Content in both modes; in alert mode, Content is also rendered
        // inline below.
        builder.AddAttribute(9, "PopoverContent", (RenderFragment)(popoverContent => popoverContent.AddContent(10, Content)));
        builder.AddComponentReferenceCapture(11, popover => PopoverRef = (TelerikPopover)popover);
        builder.CloseComponent();

        if (TexteType == A1TexteType.InfoIcon)
        {
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "id", ButtonId);
            builder.AddAttribute(14, "role", "button");
            builder.AddAttribute(15, "class", "abcd k-text-primary");
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, InfoClick));
            builder.OpenComponent<FontAwesomeIcon>(17);
            builder.AddComponentParameter(18, "IconClass", IconClass);
            builder.AddComponentParameter(19, "Size", (FontAwesomeIcon.IconSize?)FontAwesomeIcon.IconSize.XL);
            builder.AddComponentParameter(20, "MarginEnd", (int?)2);
            builder.CloseComponent();
            builder.AddContent(21, InfoIconText);
            builder.CloseElement();
            // Returning here skips the alert markup, so ShowIcon and StackLayoutOrientation have
            // no effect in InfoIcon mode.
            return;
        }

        var background = TexteType switch
        {
            A1TexteType.AlertInfo => "k-bg-info",
            A1TexteType.AlertPrimary => "k-bg-primary k-text-light",
            A1TexteType.AlertWarning => "k-bg-warning",
            _ => ""
        };
        // E.g. AlertPrimary gives "my-1 p-2 k-bg-primary k-text-light rounded shadow-sm"; any
        // other non-icon type gets no background class.
        var alertClass = "my-1 p-2 " + background + " rounded shadow-sm";

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "role", "alert");
        builder.AddAttribute(24, "class", alertClass);
        builder.OpenComponent<TelerikStackLayout>(25);
        builder.AddComponentParameter(26, "Orientation", StackLayoutOrientation);
        builder.AddComponentParameter(27, "HorizontalAlign", StackLayoutHorizontalAlign.Left);
        builder.AddComponentParameter(28, "Spacing", "6px");
        builder.AddAttribute(29, "ChildContent", (RenderFragment)(stackContent =>
        {
            // ShowIcon defaults to true; when it is false, only the content div is stacked.
            if (ShowIcon)
            {
                stackContent.OpenElement(30, "div");
                stackContent.OpenComponent<FontAwesomeIcon>(31);
                stackContent.AddComponentParameter(32, "IconClass", IconClass);
                stackContent.AddComponentParameter(33, "Size", (FontAwesomeIcon.IconSize?)FontAwesomeIcon.IconSize.LG);
                stackContent.CloseComponent();
                stackContent.CloseElement();
            }
            stackContent.OpenElement(34, "div");
            stackContent.AddContent(35, Content);
            stackContent.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
