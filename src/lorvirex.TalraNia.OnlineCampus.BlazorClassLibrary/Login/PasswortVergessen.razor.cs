/*
 * Renders a forgot-password form and reports the entered data to the parent component.
 * BuildRenderTree builds a Telerik form with an optional username field, an e-mail field and
 * data-annotation validation, all bound to pwViewModel through one EditContext. On submit,
 * HandleOnSubmit checks the fields itself, passes the model to the parent through OnValidSubmit,
 * then marks the component as submitted and re-renders. The parent supplies IsSuccess. When both
 * IsSuccess and IsSubmitted are true, only a success message is shown. A submit without success
 * shows a warning above the form.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.Blazor.Services;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Texte;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Login;


public class PasswortVergessen : ComponentBase
{
    [Inject] private ITelerikStringLocalizer L { get; set; } = default!;

    /// <summary>
    /// The EditContext is built from this instance once, in OnInitialized, so validation and field
    /// tracking follow whatever object was present at that moment.
    /// </summary>
    [Parameter]
    public PasswortVergessenAttributViewModel pwViewModel { get; set; } = new PasswortVergessenAttributViewModel();



    [Parameter]
    public EventCallback<PasswortVergessenAttributViewModel> OnValidSubmit { get; set; }

    /// <summary>
    /// This flag is read only together with IsSubmitted. It has no visible effect until the user
    /// has submitted at least once.
    /// </summary>
    [Parameter]
    public bool IsSuccess { get; set; }

    [Parameter]
    public bool HideUsername { get; set; }

    [Parameter]
    public A1TexteViewModel PasswortVergessenText { get; set; }

    /// <summary>
    /// This is only ever set to true here. After the first attempt, every later render shows either
    /// the success message or the not-found warning.
    /// </summary>
    private bool IsSubmitted { get; set; }
    private EditContext pwEditContext { get; set; } = default!;

    
    protected override void OnInitialized()
    {
        // The TelerikForm receives this context instead of a Model, and the
        // DataAnnotationsValidator validates against it.
        pwEditContext = new EditContext(pwViewModel);
        base.OnInitialized();
    }


    private async Task HandleValidSubmit() {
        await OnValidSubmit.InvokeAsync(pwViewModel);
        IsSubmitted = true;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// The form's OnSubmit calls this on every submit, whether or not the fields are valid, so the
    /// emptiness check here is what gates the callback. For example, with HideUsername false, a
    /// filled EMail and an empty Username, nothing happens and no re-render is requested. With
    /// HideUsername true, only EMail has to be filled.
    /// </summary>
    private async Task HandleOnSubmit() {
        if (!string.IsNullOrEmpty(pwViewModel.EMail) && (HideUsername || !string.IsNullOrEmpty(pwViewModel.Username))) {
            if (HideUsername) {
                // Wenn beides zusammengefasst ist, ist der Username des pwViewModel auch immer die E-Mail-Adresse
                pwViewModel.Username = pwViewModel.EMail;
            }
            // The parent callback is awaited first, so any IsSuccess update it triggers has
            // arrived before IsSubmitted flips and the final re-render reads both flags together.
            await OnValidSubmit.InvokeAsync(pwViewModel);
            IsSubmitted = true;
            await InvokeAsync(StateHasChanged);
        }
    }

    private void HandleInvalidSubmit()
    {

    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The success message replaces the intro, the warning and the form entirely.
        if (IsSuccess && IsSubmitted) {
            builder.AddMarkupContent(61, "<div class=\"alert alert-success\">\r\n        Dein Passwort wurde an Deine E-Mail-Adresse versendet.\r\n    </div>");
            return;
        }

        if (PasswortVergessenText != null && !string.IsNullOrEmpty(PasswortVergessenText.Text)) {
            builder.OpenElement(0, "p");
            // The configured text is cast to MarkupString, so it is inserted as raw HTML rather
            // than encoded.
            builder.AddContent(1, (MarkupString)PasswortVergessenText.Text);
            builder.CloseElement();
        } else {
            builder.AddMarkupContent(2, "<p>\r\n            Bitte fülle das folgende Formular aus, um Dein Passwort an die eingetragene E-Mail-Adresse zu versenden.\r\n            Beachte, dass wir Dir Deine Zugangsdaten nur zuschicken können, wenn bei uns Deine gültige E-Mail-Adresse eingetragen wurde.\r\n        </p>");
        }

        // This is reached only when IsSubmitted is true and IsSuccess is false, so it means the
        // parent did not report success.
        if (IsSubmitted) {
            builder.AddMarkupContent(3, "<p class=\"alert alert-warning mt-2\">\r\n            Zu der angegebenen Kombination aus Benutername und E-Mail konnte kein Account gefunden werden.\r\n        </p>");
        }

        // The sequence numbers are fixed literals tied to their position in this method. The
        // renderer uses them to diff renders, so they must stay constant and unique if elements
        // are added or moved.
        builder.OpenComponent<TelerikForm>(4);
        builder.AddComponentParameter(5, "EditContext", pwEditContext);
        // OnSubmit is used instead of OnValidSubmit, which hands validation decisions to
        // HandleOnSubmit.
        builder.AddComponentParameter(6, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, HandleOnSubmit));
        builder.AddComponentParameter(7, "Width", "300px");
        builder.AddAttribute(8, "FormValidation", (RenderFragment)(validation => {
            validation.OpenComponent<DataAnnotationsValidator>(9);
            validation.CloseComponent();
        }));
        builder.AddAttribute(10, "FormItems", (RenderFragment)(items => {
            // When HideUsername is set, the username item is left out, and HandleOnSubmit later
            // fills Username from EMail.
            if (!HideUsername) {
                items.OpenComponent<FormItem>(11);
                items.AddComponentParameter(12, "Field", "Username");
                items.AddComponentParameter(13, "Hint", L["Form_Username_Hint"]);
                items.AddAttribute(14, "Template", (RenderFragment)(item => {
                    item.OpenElement(15, "label");
                    item.AddAttribute(16, "for", "user");
                    item.AddAttribute(17, "class", "login-info k-label k-form-label");
                    item.AddContent(18, L["Form_Username"]);
                    item.AddContent(19, "*:");
                    item.CloseElement();
                    item.AddMarkupContent(20, "\r\n                        ");
                    item.OpenComponent<TelerikTextBox>(21);
                    item.AddComponentParameter(22, "Id", "user");
                    item.AddComponentParameter(23, "AutoComplete", "username");
                    item.AddComponentParameter(24, "Value", pwViewModel.Username);
                    // ValueChanged writes input back into the model, and ValueExpression
                    // identifies the model property so validation messages attach to the right
                    // field.
                    item.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => pwViewModel.Username = value));
                    item.AddComponentParameter(26, "ValueExpression", (Expression<Func<string>>)(() => pwViewModel.Username));
                    item.CloseComponent();
                    item.AddMarkupContent(27, "\r\n                        ");
                    item.OpenComponent<TelerikValidationMessage<string>>(28);
                    item.AddComponentParameter(29, "For", (Expression<Func<string>>)(() => pwViewModel.Username));
                    // Each validation message for the field is rendered as its own span, replacing
                    // the default message markup.
                    item.AddComponentParameter(30, "Template", (RenderFragment<IEnumerable<string>>)(messages => message => {
                        foreach (string text in messages) {
                            message.OpenElement(31, "span");
                            message.AddAttribute(32, "class", "login-info");
                            message.AddContent(33, text);
                            message.CloseElement();
                        }
                    }));
                    item.CloseComponent();
                }));
                items.CloseComponent();
            }

            items.OpenComponent<FormItem>(34);
            items.AddComponentParameter(35, "Field", "EMail");
            items.AddAttribute(36, "Template", (RenderFragment)(item => {
                item.OpenElement(37, "label");
                item.AddAttribute(38, "for", "pass");
                item.AddAttribute(39, "class", "login-info k-label k-form-label");
                item.AddContent(40, L["Form_EMail"]);
                item.AddContent(41, "*:");
                item.CloseElement();
                item.AddMarkupContent(42, "\r\n                    ");
                item.OpenComponent<TelerikTextBox>(43);
                // The id must match the label's for attribute above it.
                item.AddComponentParameter(44, "Id", "pass");
                item.AddComponentParameter(45, "AutoComplete", "email");
                item.AddComponentParameter(46, "Value", pwViewModel.EMail);
                item.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<string>(this, value => pwViewModel.EMail = value));
                item.AddComponentParameter(48, "ValueExpression", (Expression<Func<string>>)(() => pwViewModel.EMail));
                item.CloseComponent();
                item.AddMarkupContent(49, "\r\n                    ");
                item.OpenComponent<TelerikValidationMessage<string>>(50);
                item.AddComponentParameter(51, "For", (Expression<Func<string>>)(() => pwViewModel.EMail));
                item.AddComponentParameter(52, "Template", (RenderFragment<IEnumerable<string>>)(messages => message => {
                    foreach (string text in messages) {
                        message.OpenElement(53, "span");
                        message.AddAttribute(54, "class", "login-info");
                        message.AddContent(55, text);
                        message.CloseElement();
                    }
                }));
                item.CloseComponent();
            }));
            items.CloseComponent();
        }));
        builder.AddAttribute(56, "FormButtons", (RenderFragment)(buttons => {
            buttons.OpenComponent<TelerikButton>(57);
            // A submit-type button makes the enclosing form raise OnSubmit and run HandleOnSubmit.
            buttons.AddComponentParameter(58, "ButtonType", ButtonType.Submit);
            buttons.AddAttribute(59, "ChildContent", (RenderFragment)(content => {
                content.AddContent(60, "Passwort zuschicken");
            }));
            buttons.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
