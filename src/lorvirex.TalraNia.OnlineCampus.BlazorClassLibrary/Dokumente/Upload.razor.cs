/*
 * Lets a participant upload one document to an external save endpoint, confirm a declaration of
 * independent work, and then hand it in. TelerikUpload posts the file to UploadUrl itself. The
 * success and remove handlers copy or clear the file name and the server's response text in
 * UploadViewModel. The Abgeben button is enabled only when the checkbox is ticked and a file name
 * is set. Clicking it passes the view model to OnUploadSubmitted.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.SvgIcons;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Dokumente;

public class Upload : ComponentBase
{
    #region Properties

    [Parameter]
    [EditorRequired]
    public string UploadUrl { get; set; }
    [Parameter]
    [EditorRequired]
    public EventCallback<TeilnehmerUploadViewModel> OnUploadSubmitted { get; set; }
    #endregion
    #region Private Properties

    /// <summary>
    /// Holds the current upload; a null FileName means no file is uploaded, which keeps the submit
    /// button disabled.
    /// </summary>
    private TeilnehmerUploadViewModel UploadViewModel { get; set; } = new TeilnehmerUploadViewModel();
    /// <summary>
    /// Used both by the upload component's extension filter and, joined with commas, in the info
    /// box, so a change here updates both.
    /// </summary>
    private List<string> AllowedExtensions = new List<string>() { ".doc", ".docx", ".txt", ".rtf" };
    /// <summary>
    /// Byte limit handed to TelerikUpload, 10 × 1024 × 1024. The info box states the limit as fixed
    /// markup, so both must be edited together.
    /// </summary>
    private int MaxFileSize = 10485760;
    /// <summary>
    /// Bound two-way to the checkbox through ValueChanged. Each change rerenders the component,
    /// which re-evaluates the button's Enabled condition.
    /// </summary>
    private bool EigenstaendigkeitsErklaerung { get; set; } = false;
    #endregion
    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container");

        builder.OpenComponent<TelerikStackLayout>(2);
        builder.AddComponentParameter(3, "Orientation", StackLayoutOrientation.Vertical);
        builder.AddComponentParameter(4, "Spacing", "20px");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)RenderStackContent);
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderStackContent(RenderTreeBuilder content)
    {
        content.OpenComponent<TelerikUpload>(0);
        // Single-file mode matches the view model, which holds one name and one path.
        content.AddComponentParameter(1, "Multiple", false);
        content.AddComponentParameter(2, "SaveUrl", UploadUrl);
        content.AddComponentParameter(3, "SaveField", "file");
        content.AddComponentParameter(4, "OnSuccess", EventCallback.Factory.Create<UploadSuccessEventArgs>(this, OnFileUploadSuccess));
        content.AddComponentParameter(5, "OnRemove", EventCallback.Factory.Create<UploadEventArgs>(this, OnFileRemove));
        content.AddComponentParameter(6, "MaxFileSize", (long?)MaxFileSize);
        content.AddComponentParameter(7, "AllowedExtensions", AllowedExtensions);
        content.CloseComponent();

        content.OpenElement(8, "fieldset");
        content.AddAttribute(9, "class", "fieldset");
        content.AddMarkupContent(10, "<legend>Upload-Informationen:</legend>Folgende Dateitypen dürfen hochgeladen werden:\r\n    ");
        content.AddContent(11, string.Join(',', AllowedExtensions));
        content.AddMarkupContent(12, "\r\n<br>\r\nDas Limit für den Upload beträgt 10 MB.\r\n");
        content.CloseElement();

        content.OpenElement(13, "div");
        content.OpenComponent<TelerikCheckBox<bool>>(14);
        content.AddComponentParameter(15, "Id", "cbEigenstaendingkeitsErklaerung");
        content.AddComponentParameter(16, "Value", EigenstaendigkeitsErklaerung);
        content.AddComponentParameter(17, "ValueChanged",
            EventCallback.Factory.Create<bool>(this, value => EigenstaendigkeitsErklaerung = value));
        content.AddComponentParameter(18, "ValueExpression", (Expression<Func<bool>>)(() => EigenstaendigkeitsErklaerung));
        content.CloseComponent();
        content.AddMarkupContent(19, "\r\n");
        content.AddMarkupContent(20, "<label for=\"cbEigenstaendingkeitsErklaerung\">Ich erkläre hiermit, dass ich die vorliegende Arbeit selbstständig verfasst und keine anderen als die angegebenen Hilfsmittel verwendet habe.</label><br>");
        content.CloseElement();

        content.OpenComponent<TelerikButton>(21);
        // Example: the checkbox is ticked but no file is uploaded yet, so true && false keeps the
        // button disabled.
        content.AddComponentParameter(22, "Enabled", EigenstaendigkeitsErklaerung && UploadViewModel.FileName != null);
        content.AddComponentParameter(23, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, async () => await OnUploadSubmitted.InvokeAsync(UploadViewModel)));
        content.AddComponentParameter(24, "ChildContent", (RenderFragment)(label => label.AddContent(25, "Abgeben")));
        content.CloseComponent();
    }
    #endregion
    #region Methods

    private async Task OnFileUploadSuccess(UploadSuccessEventArgs args)
    {
        if (args.Operation == UploadOperationType.Upload)
        {
            // Only the first file is read because Multiple is false. The response body of the save
            // request is stored as the path.
            UploadViewModel.FileName = args.Files[0].Name;
            UploadViewModel.FilePath = args.Request.ResponseText;
        }
        else
        {
            // Any other operation type clears the file, so the button disables again.
            UploadViewModel.FileName = null;
            UploadViewModel.FilePath = null;
        }
    }

    private async Task OnFileRemove(UploadEventArgs args)
    {
        // Removing the file from the list resets the view model the same way.
        UploadViewModel.FileName = null;
        UploadViewModel.FilePath = null;
    }
    #endregion
}
