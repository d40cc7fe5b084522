/*
 * Exercises the login component and its password-reset form through the rendered markup. Each test
 * collects what the submit callbacks receive in a list, then asserts on it together with the
 * visible messages. The tests cover required-field messages, a valid login, the reset window
 * opened from the login page with either result text, and the reset form used alone without a
 * username field.
 */
using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Login;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Bildungspartner;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Login;

public class LoginTests : CampusTestContext
{
    [Fact]
    public void Empty_fields_show_the_Global_messages_and_valid_credentials_raise_OnValidSubmit()
    {
        var submitted = new List<LoginAttributViewModel>();
        var cut = Render<BlazorClassLibrary.Login.Login>(p => p.Add(x => x.OnValidSubmit, (LoginAttributViewModel m) => submitted.Add(m)));

        // An empty submit must show both required-field messages in this order and must not invoke
        // OnValidSubmit.
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Equal(
            new[] { "Bitte den Benutzernamen eingeben.", "Bitte das Passwort eingeben." },
            cut.FindAll("span.login-info").Select(s => s.TextContent)));
        Assert.Empty(submitted);

        // Input raises the input event that the bound fields react to; a second submit then goes
        // through once.
        cut.Find("input#user").Input("mmuster");
        cut.Find("input#pass").Input("geheim");
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Equal(("mmuster", "geheim"), (submitted.Single().Username, submitted.Single().Password)));
        // The password field must stay masked after submitting.
        Assert.Equal("password", cut.Find("input#pass").GetAttribute("type"));
    }

    [Theory]
    [InlineData(true, "Dein Passwort wurde an Deine E-Mail-Adresse versendet.")]
    [InlineData(false, "kein Account gefunden")]
    public void Passwort_vergessen_opens_the_window_and_the_form_raises_OnPasswortVergessenSubmit(bool success, string text)
    {
        var submitted = new List<PasswortVergessenAttributViewModel>();
        var cut = Render<BlazorClassLibrary.Login.Login>(p => p
            .Add(x => x.ShowPasswortVergessen, true)
            .Add(x => x.PasswortVergessenSuccess, success)
            .Add(x => x.OnPasswortVergessenSubmit, (PasswortVergessenAttributViewModel m) => submitted.Add(m)));
        // ShowPasswortVergessen only offers the link; no window exists until the link is clicked.
        Assert.Empty(cut.FindAll(".k-window"));

        cut.Find("a.text-decoration-none").Click();
        // A function rather than a variable, so each use looks up the window again after a
        // re-render.
        var window = () => cut.Find(".k-window-content");
        window().QuerySelector("input#user")!.Input("mmuster");
        // In the reset window the field with id pass takes the e-mail address, which must arrive
        // in EMail.
        window().QuerySelector("input#pass")!.Input("m@example.de");
        window().QuerySelector("form")!.Submit();

        // The text depends on PasswortVergessenSuccess, set before rendering, so one submit shows
        // either the success or the failure text.
        cut.WaitForAssertion(() => Assert.Contains(text, window().TextContent));
        Assert.Equal(("mmuster", "m@example.de"), (submitted.Single().Username, submitted.Single().EMail));
    }

    [Fact]
    public void PasswortVergessen_needs_its_fields_and_without_username_field_sends_the_email_as_username()
    {
        var submitted = new List<PasswortVergessenAttributViewModel>();
        var cut = Render<PasswortVergessen>(p => p
            .Add(x => x.HideUsername, true)
            .Add(x => x.OnValidSubmit, (PasswortVergessenAttributViewModel m) => submitted.Add(m)));
        Assert.Empty(cut.FindAll("input#user"));

        // Nothing is filled in yet, so the submit must be rejected and no callback run.
        cut.Find("form").Submit();
        Assert.Empty(submitted);

        cut.Find("input#pass").Input("m@example.de");
        cut.Find("form").Submit();
        // With no username field, the e-mail must be sent as Username.
        cut.WaitForAssertion(() => Assert.Equal("m@example.de", submitted.Single().Username));
    }
}
