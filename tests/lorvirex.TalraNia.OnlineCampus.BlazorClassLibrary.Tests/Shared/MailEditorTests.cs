/*
 * Drives MailEditor's form. An empty subject must block sending with a validation message. After a
 * subject and body are typed, submitting passes one EmailItem carrying both to OnEmailSend.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Shared;

public class MailEditorTests : CampusTestContext
{
    [Fact]
    public void Subject_is_required_and_Versenden_raises_OnEmailSend_with_subject_and_body()
    {
        var sent = new List<EmailItem>();
        var cut = Render<MailEditor>(p => p
            .Add(x => x.email, new EmailItem { MailFrom = "studium@example.de" })
            .Add(x => x.OnEmailSend, (EmailItem m) => sent.Add(m)));
        // The sender address given in the EmailItem is shown as plain text.
        Assert.Contains("Absender: studium@example.de", cut.Markup);

        // The first submit has no subject. The validation message appears after a rerender, and
        // nothing is sent.
        cut.Find("button[type=submit]").Click();
        cut.WaitForAssertion(() => Assert.Equal("Bitte gib einen Betreff an.", cut.Find(".validation-message").TextContent.Trim()));
        Assert.Empty(sent);

        cut.Find("input[placeholder=Betreff]").Input("Frage zur Klausur");
        // The editor's body is set by input on its content textarea. The exact HTML string must
        // arrive unchanged in MailBody.
        cut.Find("textarea.k-editor-content").Input("<p>Hallo</p>");
        cut.Find("button[type=submit]").Click();

        cut.WaitForAssertion(() => Assert.Equal(("Frage zur Klausur", "<p>Hallo</p>"), (sent.Single().Subject, sent.Single().MailBody)));
    }
}
