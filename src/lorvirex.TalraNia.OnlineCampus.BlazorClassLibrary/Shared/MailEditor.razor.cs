/*
 * Edits an outgoing email in a Telerik form with a read-only sender and optional CC display, a
 * subject text box and a rich-text body editor, validated by data annotations on the bound
 * EmailItem. Every input writes straight into the email parameter object, so the parent's instance
 * holds the edits as they are made. When the form submits and validation passes, HandleValidSubmit
 * hands that same instance to OnEmailSend. The email parameter must be set before the first
 * render, because the templates dereference it directly.
 */
using System.Linq.Expressions;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.Blazor.Components.Editor;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;

public class MailEditor : ComponentBase
{
    [CascadingParameter] public DialogFactory Dialogs { get; set; }
    [Parameter] public EmailItem email { get; set; }
    [Parameter] public EventCallback<EmailItem> OnEmailSend { get; set; }

    /// <summary>
    /// Passed to the editor's paste settings, so pasted content loses these tags and attributes in
    /// addition to Office classes and styles.
    /// </summary>
    public List<string> StripTags { get; set; } = new List<string> { "font", "span" };
    public List<string> RemoveAttributes { get; set; } = new List<string> { "data-id", "font-size", "line-height", "font-family" };

    /// <summary>
    /// Toolbar layout for the editor, where each EditorButtonGroup shows its buttons as one set; a
    /// new list is built for each component instance.
    /// </summary>
    public List<IEditorTool> Tools { get; set; } = new()
    {
        new EditorButtonGroup(new Bold(), new Italic(), new Underline()),
        new EditorButtonGroup(new AlignLeft(), new AlignCenter(), new AlignRight()),
        new UnorderedList(),
        new EditorButtonGroup(new CreateLink(), new Unlink()),
        new Format(),
        new FontSize(),
        new FontFamily()
    };

    /// <summary>
    /// Filled by the reference capture in the body template once the editor has rendered.
    /// </summary>
    private TelerikEditor TheEditor{ get; set; }
    private async Task HandleValidSubmit()
    {
        // Invoked only after DataAnnotationsValidator reports the model valid, because this method
        // is wired to OnValidSubmit.
        await OnEmailSend.InvokeAsync(email);
    }
    private async Task EditorValueChanged(string value)
    {
        // Keeps the body in the model in step with the editor; without it, the form would validate
        // and send the previous body.
        email.MailBody = value;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikForm>(0);
        builder.AddComponentParameter(1, "Model", email);
        builder.AddComponentParameter(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
        // None suppresses the form-level messages; the subject field shows its own
        // TelerikValidationMessage instead.
        builder.AddComponentParameter(3, "ValidationMessageType", FormValidationMessageType.None);
        builder.AddAttribute(4, "FormValidation", (RenderFragment)(validation =>
        {
            validation.OpenComponent<DataAnnotationsValidator>(5);
            validation.CloseComponent();
        }));
        builder.AddAttribute(6, "FormItems", (RenderFragment)(items =>
        {
            items.OpenComponent<FormItem>(7);
            items.AddComponentParameter(8, "Field", "MailFrom");
            items.AddComponentParameter(9, "LabelText", "Absender");
            items.AddComponentParameter(10, "Hint", "Bitte gib den Absender an!");
            // Replacing the default editor with a template makes MailFrom display-only, and the CC
            // line appears only when CcSender is non-empty.
            items.AddAttribute(11, "Template", (RenderFragment)(sender =>
            {
                sender.OpenElement(12, "label");
                sender.AddAttribute(13, "for", "absender");
                sender.AddAttribute(14, "class", "k-label k-form-label");
                sender.AddContent(15, "Absender: ");
                sender.AddContent(16, email.MailFrom);
                sender.CloseElement();
                if (!string.IsNullOrEmpty(email.CcSender))
                {
                    sender.OpenElement(17, "label");
                    sender.AddAttribute(18, "for", "absender");
                    sender.AddAttribute(19, "class", "k-label k-form-label");
                    sender.AddContent(20, "CC: ");
                    sender.AddContent(21, email.CcSender);
                    sender.CloseElement();
                }
            }));
            items.CloseComponent();
            items.AddMarkupContent(22, "\r\n        ");

            items.OpenComponent<FormItem>(23);
            items.AddComponentParameter(24, "Field", "Subject");
            items.AddComponentParameter(25, "LabelText", "Betreff");
            items.AddComponentParameter(26, "Hint", "Bitte gib einen Betreff an.");
            items.AddAttribute(27, "Template", (RenderFragment)(subject =>
            {
                subject.OpenComponent<TelerikTextBox>(28);
                subject.AddComponentParameter(29, "Placeholder", "Betreff");
                subject.AddComponentParameter(30, "Width", "100%");
                subject.AddComponentParameter(31, "Value", email.Subject);
                // Value, ValueChanged and ValueExpression together give two-way binding, and
                // ValueExpression lets validation map errors to the Subject property.
                subject.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => email.Subject = value));
                subject.AddComponentParameter(33, "ValueExpression", (Expression<Func<string>>)(() => email.Subject));
                subject.CloseComponent();
                subject.AddMarkupContent(34, "\r\n                ");
                subject.OpenComponent<TelerikValidationMessage<string>>(35);
                // Shows data-annotation errors for Subject next to the text box.
                subject.AddComponentParameter(36, "For", (Expression<Func<string>>)(() => email.Subject));
                subject.CloseComponent();
            }));
            items.CloseComponent();
            items.AddMarkupContent(37, "\r\n        ");

            items.OpenComponent<FormItem>(38);
            items.AddComponentParameter(39, "Field", "MailBody");
            // MailBody gets no label or hint, so the template supplies only the editor.
            items.AddAttribute(40, "Template", (RenderFragment)(body =>
            {
                body.OpenComponent<TelerikEditor>(41);
                body.AddComponentParameter(42, "Tools", Tools);
                body.AddComponentParameter(43, "Height", "600px");
                body.AddComponentParameter(44, "Width", "100%");
                body.AddComponentParameter(45, "Value", email.MailBody);
                body.AddComponentParameter(46, "ValueExpression", (Expression<Func<string>>)(() => email.MailBody));
                body.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<string>(this, EditorValueChanged));
                body.AddAttribute(48, "EditorSettings", (RenderFragment)(settings =>
                {
                    // Paste cleanup converts Word lists and drops Office classes and styles, and
                    // also applies the custom tag and attribute lists.
                    settings.OpenComponent<EditorPasteSettings>(49);
                    settings.AddComponentParameter(50, "ConvertMsLists", true);
                    settings.AddComponentParameter(51, "RemoveMsClasses", true);
                    settings.AddComponentParameter(52, "RemoveMsStyles", true);
                    settings.AddComponentParameter(53, "StripTags", StripTags);
                    settings.AddComponentParameter(54, "RemoveAttributes", RemoveAttributes);
                    settings.CloseComponent();
                }));
                body.AddComponentReferenceCapture(55, editor => TheEditor = (TelerikEditor)editor);
                body.CloseComponent();
            }));
            items.CloseComponent();
        }));
        builder.AddAttribute(56, "FormButtons", (RenderFragment)(buttons =>
        {
            buttons.OpenComponent<TelerikButton>(57);
            // A submit-type button triggers the form's validation and, when the model is valid,
            // OnValidSubmit.
            buttons.AddComponentParameter(58, "ButtonType", ButtonType.Submit);
            buttons.AddComponentParameter(59, "ThemeColor", "primary");
            buttons.AddAttribute(60, "ChildContent", (RenderFragment)(label => label.AddContent(61, "Versenden")));
            buttons.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
