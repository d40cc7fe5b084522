/*
 * Renders one lecturer as a Telerik card: an image from the Bild bytes or, if there are none, a
 * placeholder user icon, followed by a body with the full name, an optional role note, a separator
 * and the description. A TelerikMediaQuery reports whether the viewport matches the small
 * breakpoint. Its callback stores the result in IsSmall, and the card switches between vertical
 * and horizontal orientation on the next render. Dozenten embeds this component at full width.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes;
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;

public class DozentItem : ComponentBase
{
    [Parameter][EditorRequired] public DozentenViewModel? Dozent { get; set; }
    [Parameter] public bool ShowFunktion { get; set; }
    /// <summary>
    /// Passed straight to the card's Width; Dozenten overrides it with "100%".
    /// </summary>
    [Parameter] public string CardWidth { get; set; } = "50%";

    /// <summary>
    /// Starts false, so the card renders horizontally until the media query reports a match.
    /// </summary>
    bool IsSmall { get; set; }
    [Inject] FontAwesomeIconClasses fontawesome { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikMediaQuery>(0);
        builder.AddComponentParameter(1, "Media", WindowBreakPoints.SmallDown);
        builder.AddComponentParameter(2, "OnChange",
            EventCallback.Factory.Create<bool>(this, (bool matches) => { IsSmall = matches; }));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n");
        builder.OpenComponent<TelerikCard>(4);
        builder.AddComponentParameter(5, "Orientation", IsSmall ? CardOrientation.Vertical : CardOrientation.Horizontal);
        builder.AddComponentParameter(6, "Width", CardWidth);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(card =>
        {
            // A null or zero-length byte array falls through to the icon placeholder.
            if (Dozent?.Bild != null && Dozent.Bild.Length != 0)
            {
                card.OpenComponent<CardImage>(8);
                card.AddComponentParameter(9, "Class", "m-3 shadow");
                card.AddComponentParameter(10, "Width", "200px");
                card.AddComponentParameter(11, "Height", "200px");
                // The bytes are base64-encoded into a data URI whose MIME type is always
                // image/bmp.
                card.AddComponentParameter(12, "Src", "data:image/bmp;base64, " + Convert.ToBase64String(Dozent.Bild));
                card.CloseComponent();
            }
            else
            {
                card.OpenElement(13, "div");
                card.AddAttribute(14, "style", "font-size: 10rem;max-width:200px; width:200px;height:250px;");
                card.AddAttribute(15, "class", "k-card-image m-3 shadow");
                card.OpenElement(16, "div");
                card.AddAttribute(17, "class", "bg-light");
                card.OpenElement(18, "i");
                card.AddAttribute(19, "class", fontawesome.User);
                card.AddAttribute(20, "aria-hidden", "true");
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
            }
            card.OpenComponent<CardBody>(21);
            card.AddAttribute(22, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenComponent<CardTitle>(23);
                body.AddAttribute(24, "ChildContent", (RenderFragment)(title =>
                {
                    title.AddContent(25, Dozent?.VollerName);
                    title.AddContent(26, " ");
                    // Empty unless ShowFunktion is true. A module lead gets a fixed label, whose
                    // wording depends on whether AnredeId equals 1; anyone else gets Funktion,
                    // HTML-encoded, when it is non-empty. The result is wrapped in a small span.
                    title.AddContent(27, (MarkupString)(ShowFunktion
                        ? Dozent.IsModulverantwortlicher
                            ? "<span class='small'> (" + (Dozent.AnredeId == 1 ? "Modulverantwortliche" : "Modulverantwortlicher") + ")</span>"
                            : !string.IsNullOrEmpty(Dozent.Funktion)
                                ? "<span class='small'> (" + System.Net.WebUtility.HtmlEncode(Dozent.Funktion) + ")</span>"
                                : ""
                        : ""));
                }));
                body.CloseComponent();
                body.AddMarkupContent(28, "\r\n        ");
                body.OpenComponent<CardSeparator>(29);
                body.CloseComponent();
                body.AddMarkupContent(30, "\r\n        ");
                body.OpenElement(31, "div");
                body.AddAttribute(32, "class", "py-2 mt-2 overflow-auto");
                body.AddAttribute(33, "style", "max-height:250px;");
                // Beschreibung is inserted as markup without encoding; null renders nothing, and
                // the 250px max height with overflow-auto scrolls long text.
                body.AddContent(34, (MarkupString)(Dozent?.Beschreibung ?? string.Empty));
                body.CloseElement();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
