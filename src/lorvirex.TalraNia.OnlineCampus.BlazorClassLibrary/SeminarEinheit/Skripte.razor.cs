/*
 * Lists seminar scripts in a sortable grid fed by a cascading list. A released script renders as a
 * link button, and a script before its release date shows that date as plain text instead.
 * Clicking calls OnClickDokument, which passes the script to the document service outside a web
 * environment and otherwise opens /skripte/ followed by the script name in a new browser tab
 * through JS interop. A Telerik window with the shared PDF viewer is bound to ShowPdfViewer and
 * fileData, and its title is the selected script's title.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Telerik.Blazor.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.SeminarEinheit;

public class Skripte : ComponentBase {
    /// <summary>
    /// Supplied by an ancestor's CascadingValue, matched by type. The grid receives null data if no
    /// ancestor provides the list.
    /// </summary>
    [CascadingParameter]
    public List<DomainLayer.Core.ViewModels.Veranstaltung.SeminarSkripteViewModel>? SkriptList { get; set; }

    [Parameter, EditorRequired]
    public EventCallback<DomainLayer.Core.ViewModels.Veranstaltung.SeminarSkripteViewModel> GetSkriptDetails { get; set; }

    [Parameter]
    public DateTime DatumVon { get; set; }

    [Parameter]
    public DateTime DatumBis { get; set; }

    [Inject]
    IJSRuntime JS { get; set; }

    #region "Services"

    [Inject]
    private DomainLayer.Core.Services.IDocumentService documentService { get; set; }

    [Inject]
    private DomainLayer.Core.Constants.FontAwesomeIconClasses fontawesome { get; set; }

    #endregion

    #region "Properties"

    private TelerikGrid<DomainLayer.Core.ViewModels.Veranstaltung.SeminarSkripteViewModel> Grid { get; set; }

    #endregion

    #region "PDF Viewer"

    private bool ShowPdfViewer { get; set; }

    private DomainLayer.Core.ViewModels.Veranstaltung.SeminarSkripteViewModel SelectedSkript { get; set; }

    /// <summary>
    /// The bytes handed to the PdfViewer inside the window.
    /// </summary>
    public byte[]? fileData { get; set; }

    #endregion

    /// <summary>
    /// Does nothing when the script name is null, empty or whitespace.
    /// </summary>
    private async Task OnClickDokument(DomainLayer.Core.ViewModels.Veranstaltung.SeminarSkripteViewModel skript) {

        if (!string.IsNullOrWhiteSpace(skript.Skript)) {

            // Recorded before loading so that the window title can show this script.
            SelectedSkript = skript;

            if (!documentService.IsWebEnvironment() && skript != null) {

                await documentService.LoadSkriptExtern(skript);

            } else {

                // The name is inserted unescaped into a root-relative path, so a Skript value of
                // "Kurs1.pdf" calls window.open("/skripte/Kurs1.pdf", "_blank").
                await JS.InvokeVoidAsync("open", $"/skripte/{skript.Skript}", "_blank");

            }

        }

    }

    /// <summary>
    /// Grid template
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<TelerikWindow>(0);
        __builder.AddComponentParameter(1, "State", Telerik.Blazor.WindowState.Default);
        __builder.AddComponentParameter(2, "Visible", ShowPdfViewer);
        // Closing only clears the flag here, and SelectedSkript and fileData keep their values.
        __builder.AddComponentParameter(3, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => ShowPdfViewer = value));
        __builder.AddAttribute(4, "WindowTitle", (RenderFragment)((__builder2) => {
            __builder2.AddContent(5, SelectedSkript?.Titel);
        }));
        __builder.AddAttribute(6, "WindowActions", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<WindowAction>(7);
            __builder2.AddComponentParameter(8, "Title", "Schliessen");
            __builder2.AddComponentParameter(9, "Name", "Close");
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(10, "WindowContent", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Shared.PdfViewer>(11);
            __builder2.AddComponentParameter(12, "FileData", fileData);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(13, "\r\n\r\n");
        __builder.OpenComponent<TelerikGrid<DomainLayer.Core.ViewModels.Veranstaltung.SeminarSkripteViewModel>>(14);
        // Enables header-click sorting. The Skript column sorts on the Skript field even though
        // its template shows the title.
        __builder.AddComponentParameter(15, "Sortable", true);
        __builder.AddComponentParameter(16, "Data", SkriptList);
        __builder.AddComponentParameter(17, "GridColumns", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<GridColumn>(18);
            __builder2.AddComponentParameter(19, "Field", "Skript");
            __builder2.AddComponentParameter(20, "Title", "Skript");
            __builder2.AddComponentParameter(21, "Editable", false);
            __builder2.AddAttribute(22, "Template", (RenderFragment<object>)((context) => (__builder3) => {
                var skript = context as DomainLayer.Core.ViewModels.Veranstaltung.SeminarSkripteViewModel;
                if(skript != null) {
                    // A button is rendered only once the release date has been reached, so earlier
                    // scripts cannot be opened from the grid.
                    if(skript.AusgabeDatumErreicht) {
                        __builder3.OpenComponent<TelerikButton>(23);
                        __builder3.AddComponentParameter(24, "FillMode", "link");
                        __builder3.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickDokument(skript)));
                        __builder3.AddComponentParameter(26, "Icon", (object)fontawesome.Skript);
                        __builder3.AddComponentParameter(27, "ThemeColor", "primary");
                        __builder3.AddAttribute(28, "ChildContent", (RenderFragment)((__builder4) => {
                            __builder4.OpenElement(29, "span");
                            __builder4.AddAttribute(30, "class", "ms-1");
                            __builder4.AddContent(31, skript.Titel);
                            __builder4.CloseElement();
                        }));
                        __builder3.CloseComponent();
                    } else {
                        __builder3.OpenElement(32, "span");
                        // The "D" format prints the long date pattern of the current culture,
                        // without the time.
                        __builder3.AddContent(33, $"Ausgabe am {skript.AusgabeDatum:D}");
                        __builder3.CloseElement();
                    }
                }
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
