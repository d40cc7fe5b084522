/*
 * Shows a grid of a seminar location's documents. In each row, the file cell is a link that opens
 * the file under the orte/ path in a new tab when in a web environment, and otherwise a button
 * that hands the file to the document service. A media query tracks whether the viewport matches
 * the SmallDown breakpoint, and the Typ column is hidden while it does. A Telerik window hosting
 * the shared PDF viewer is bound to ShowPdfViewer and FileData. Closing that window clears the
 * selected document and the file bytes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;
using static lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Classes.WindowBreakPoints;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;

public class SeminarOrtDokumente : ComponentBase {

    /// <summary>
    /// Bound directly as the grid's Data. EditorRequired only produces a design-time warning, so
    /// the list can still be null at runtime.
    /// </summary>
    [Parameter, EditorRequired]
    public List<DomainLayer.Core.ViewModels.Veranstaltung.SeminarOrtDokumenteViewModel>? Dokumente { get; set; }

    [Parameter]
    public EventCallback<DomainLayer.Core.ViewModels.Studienmaterial.StudienMaterialViewModel> OnDokumentClicked { get; set; }

    #region "Services"

    [Inject]
    private DomainLayer.Core.Services.IDocumentService documentService { get; set; }

    [Inject]
    private HttpClient client { get; set; }

    [Inject]
    private DomainLayer.Core.Constants.FontAwesomeIconClasses fontawesome { get; set; }

    #endregion

#region "Properties"

    /// <summary>
    /// Set by the media query's OnChange callback, and the Typ column is visible only while this is
    /// false. It starts as false, so the column shows until the query first reports a match.
    /// </summary>
    private bool isSmallDown { get; set; }

#endregion

#region "PDF Viewer"

    private bool ShowPdfViewer { get; set; }

    /// <summary>
    /// Handed to the PdfViewer inside the window. It is reset to null whenever the window is
    /// hidden.
    /// </summary>
    private byte[]? FileData { get; set; }

    #endregion

    private DomainLayer.Core.ViewModels.Veranstaltung.SeminarOrtDokumenteViewModel SelectedDokument { get; set; }

    /// <summary>
    /// Reached only from the non-web button template. It maps the row's Titel and Datei onto a new
    /// DokumenteViewModel, requests the PDF bytes, and passes the fixed type code and the false
    /// flag as they stand.
    /// </summary>
    private async Task OnDokumentClick( DomainLayer.Core.ViewModels.Veranstaltung.SeminarOrtDokumenteViewModel dokument ) {
        await documentService.LoadDokumentExtern( new DomainLayer.Core.ViewModels.DokumenteViewModel {
            Titel = dokument.Titel,
            Dateiname = dokument.Datei,
            DokumentenTyp = 100001,
            LoadPdfBytes = true
        }, false );
    }

    /// <summary>
    /// Two-way binding callback for the window's Visible parameter, which the Close action also
    /// reaches with false. Because the EventCallback targets this component, the re-render happens
    /// after the awaited task finishes.
    /// </summary>
    private async Task PdfViewerVisibleChanged(bool visible) {

        await Task.Run(() => {

            ShowPdfViewer = visible;

            // Dropping the selection and bytes when the window is hidden keeps a later opening
            // from showing the previous document's title or content.
            if(!visible) {
                SelectedDokument = null;
                FileData = null;
            }

        });

    }

    /// <summary>
    /// Media queries to observe microsite media breakpoints
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<TelerikMediaQuery>(0);
        __builder.AddComponentParameter(1, "Media", SmallDown);
        // The callback is created with this component as receiver, so each breakpoint change
        // re-renders the component and the Typ column's visibility follows it.
        __builder.AddComponentParameter(2, "OnChange", EventCallback.Factory.Create<bool>(this, (bool matches) => isSmallDown = matches));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n\r\n");
        __builder.OpenComponent<TelerikWindow>(4);
        __builder.AddComponentParameter(5, "State", Telerik.Blazor.WindowState.Default);
        __builder.AddComponentParameter(6, "Visible", ShowPdfViewer);
        __builder.AddComponentParameter(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, PdfViewerVisibleChanged));
        __builder.AddAttribute(8, "WindowTitle", (RenderFragment)((__builder2) => {
            // Renders an empty title while no document is selected.
            __builder2.AddContent(9, SelectedDokument?.Titel);
        }));
        __builder.AddAttribute(10, "WindowActions", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<WindowAction>(11);
            __builder2.AddComponentParameter(12, "Title", "Schliessen");
            __builder2.AddComponentParameter(13, "Name", "Close");
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(14, "WindowContent", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Shared.PdfViewer>(15);
            __builder2.AddComponentParameter(16, "FileData", FileData);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(17, "\r\n\r\n");
        __builder.OpenComponent<TelerikGrid<DomainLayer.Core.ViewModels.Veranstaltung.SeminarOrtDokumenteViewModel>>(18);
        __builder.AddComponentParameter(19, "Data", this.Dokumente);
        __builder.AddComponentParameter(20, "GridColumns", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<GridColumn>(21);
            __builder2.AddComponentParameter(22, "Field", "Typ");
            __builder2.AddComponentParameter(23, "Title", "Typ");
            __builder2.AddComponentParameter(24, "Width", "150px");
            __builder2.AddComponentParameter(25, "Visible", (bool?)!isSmallDown);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(26, "\r\n        ");
            __builder2.OpenComponent<GridColumn>(27);
            __builder2.AddComponentParameter(28, "Field", "Datei");
            __builder2.AddComponentParameter(29, "Title", "Datei");
            __builder2.AddAttribute(30, "Template", (RenderFragment<object>)((context) => (__builder3) => {
                // The as cast yields null for any other item type, and such a row renders an empty
                // cell.
                var dokument = context as DomainLayer.Core.ViewModels.Veranstaltung.SeminarOrtDokumenteViewModel;
                if(dokument != null) {
                    // The choice between link and button is made per row on every render.
                    if (documentService.IsWebEnvironment()) {
                        __builder3.OpenElement(31, "a");
                        // EscapeDataString also encodes slashes and spaces, so "a/Plan B.pdf"
                        // becomes "orte/a%2FPlan%20B.pdf". Because the href has no leading slash,
                        // it resolves against the page's base URI.
                        __builder3.AddAttribute(32, "href", "orte/" + Uri.EscapeDataString(dokument.Datei));
                        __builder3.AddAttribute(33, "target", "_blank");
                        __builder3.AddAttribute(34, "title", dokument.Titel);
                        __builder3.OpenElement(35, "i");
                        // The icon class from the injected constants is combined with theme and
                        // spacing utility classes.
                        __builder3.AddAttribute(36, "class", fontawesome.Pdf + " k-text-primary me-1");
                        __builder3.AddAttribute(37, "title", dokument.Titel);
                        __builder3.CloseElement();
                        __builder3.AddContent(38, dokument.Titel);
                        __builder3.CloseElement();
                    }
                    else {
                        __builder3.OpenComponent<TelerikButton>(39);
                        __builder3.AddComponentParameter(40, "FillMode", "link");
                        __builder3.AddComponentParameter(41, "Icon", (object)fontawesome.Pdf);
                        __builder3.AddComponentParameter(42, "ThemeColor", "primary");
                        // The lambda captures this row's dokument, so each button loads its own
                        // file.
                        __builder3.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDokumentClick(dokument)));
                        __builder3.AddComponentParameter(44, "Title", dokument.Titel);
                        __builder3.AddAttribute(45, "ChildContent", (RenderFragment)((__builder4) => {
                            __builder4.AddContent(46, dokument.Titel);
                        }));
                        __builder3.CloseComponent();
                    }
                }
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
