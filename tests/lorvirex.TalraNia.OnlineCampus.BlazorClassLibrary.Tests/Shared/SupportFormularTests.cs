/*
 * Drives SupportFormular. A filled subject and body raise EMailSend with both values. A blank
 * subject or an empty body shows an error alert and raises nothing.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Shared;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Shared;

public class SupportFormularTests : CampusTestContext
{
    /// <summary>
    /// Sets the subject with a change event and the body with an input event, then clicks the
    /// form's only button. It returns the rendered component and the captured mails.
    /// </summary>
    private (IRenderedComponent<SupportFormular> Cut, List<EmailItem> Sent) Fill(string subject, string body)
    {
        var sent = new List<EmailItem>();
        var cut = Render<SupportFormular>(p => p.Add(x => x.EMailSend, (EmailItem m) => sent.Add(m)));
        cut.Find("input#tbBetreff").Change(subject);
        cut.Find("textarea").Input(body);
        cut.Find("button").Click();
        return (cut, sent);
    }

    [Fact]
    public void Anfrage_senden_raises_EMailSend_with_subject_and_body()
    {
        var (_, sent) = Fill("Login klappt nicht", "<p>Bitte helfen</p>");
        Assert.Equal(("Login klappt nicht", "<p>Bitte helfen</p>"), (sent.Single().Subject, sent.Single().MailBody));
    }

    [Theory]
    [InlineData(" ", "<p>Bitte helfen</p>", "Bitte gib einen Betreff an.")]
    [InlineData("Login klappt nicht", "", "Bitte gib einen E-Mail-Inhalt an.")]
    public void Missing_subject_or_body_shows_the_error_and_sends_nothing(string subject, string body, string error)
    {
        var (cut, sent) = Fill(subject, body);
        // The error text is compared exactly, without trimming.
        Assert.Equal(error, cut.Find(".alert-danger").TextContent);
        Assert.Empty(sent);
    }
}
