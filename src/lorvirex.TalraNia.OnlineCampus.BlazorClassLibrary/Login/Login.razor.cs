/*
 * Code-behind for a login form that binds a login model to an EditContext and, on a valid submit,
 * hands that model to the parent through OnValidSubmit. A password-reset window opens when
 * ClickPasswortVergessen sets isWindowVisible and forces a rerender. A reset request submitted
 * from that window is forwarded through OnPasswortVergessenSubmit.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Bildungspartner;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Telerik.Blazor;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Telerik.Blazor.Components;
using Blazored.Video.Support;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Texte;
using System.ComponentModel.Design;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Login
{
    public partial class Login
    {
        [Parameter]
        public EventCallback<LoginAttributViewModel> OnValidSubmit { get; set; }

        [Parameter]
        public EventCallback<PasswortVergessenAttributViewModel> OnPasswortVergessenSubmit { get; set; }

        [Parameter]
        public lorvirex.TalraNia.DomainLayer.Core.ViewModels.Bildungspartner.BildungspartnerViewModel Bildungspartner { get; set; }

        [Parameter]
        public bool ShowPasswortVergessen { get; set; }

        [Parameter]
        public bool PasswortVergessenSuccess { get; set; } = false;

        [Parameter]
        public bool PasswortVergessenHideUsername { get; set; } = false;

        private EditContext loginEditContext { get; set; }
        public LoginAttributViewModel loginViewModel { get; set; } = new LoginAttributViewModel();

        [Parameter]
        public A1TexteViewModel PasswortVergessenText { get; set; } = new A1TexteViewModel();

        protected override void OnInitialized()
        {
            // The context wraps the loginViewModel instance present at initialization, so
            // assigning a new model object later leaves validation tied to the earlier one.
            loginEditContext = new EditContext(loginViewModel);

            base.OnInitialized();
        }

        private async Task HandleValidSubmit()
        {
            // Passes the same bound instance, so the parent receives whatever the user typed into
            // the form fields.
            await OnValidSubmit.InvokeAsync(loginViewModel);
        }

        /// <summary>
        /// Invalid submissions raise no callback; the parent is only notified of valid input.
        /// </summary>
        private void HandleInvalidSubmit() { }

        private async Task OnPasswortVergessenHandler(PasswortVergessenAttributViewModel model)
        {
            await OnPasswortVergessenSubmit.InvokeAsync(model);
        }

        private async void ClickPasswortVergessen()
        {
            isWindowVisible = true;
            // Rendering goes through InvokeAsync so the visibility change is shown even if this
            // handler resumes off the renderer's context.
            await InvokeAsync(StateHasChanged);
        }

        
        public TelerikWindow window;
        public string WindowHeight { get; set; } = "600px";
        public WindowState WindowState { get; set; }
        public bool isWindowVisible { get; set; } = false;
        public void WindowStateChange(WindowState windowState)
        {
            // Keeps the state reported by the window, such as maximized, so it can be bound back
            // on the next render.
            WindowState = windowState;
        }
        private void CloseWindow()
        {
            // Only hides the window; parameter flags such as PasswortVergessenSuccess are left
            // unchanged.
            isWindowVisible = false;
        }
        [Inject] private FontAwesomeIconClasses fontawesome { get; set; } = null!;

        [Inject] private Telerik.Blazor.Services.ITelerikStringLocalizer L { get; set; } = null!;

    }
}
