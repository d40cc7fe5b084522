/*
 * Checks the data-annotation rules of the login, password-reset and participant-registration view
 * models by running the standard validator directly on model instances. Validate turns a model
 * into its list of error messages. The theory compares empty models against the expected
 * required-field messages. The fact test narrows a filled model down to one remaining error and
 * then to none.
 */
using System.ComponentModel.DataAnnotations;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Bildungspartner;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Teilnehmer;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.ViewModels;

public class FormViewModelTests : CampusTestContext
{
    private static List<string> Validate(object model)
    {
        var results = new List<ValidationResult>();
        // Setting validateAllProperties to true makes the validator check every attribute, such as
        // the e-mail format, and not only the Required ones.
        Validator.TryValidateObject(model, new ValidationContext(model), results, validateAllProperties: true);
        return results.Select(r => r.ErrorMessage!).ToList();
    }

    private const string User = "Bitte den Benutzernamen eingeben.", Pass = "Bitte das Passwort eingeben.";

    /// <summary>
    /// Each row holds a fresh empty model, the total number of errors it must yield, and the
    /// distinct messages expected.
    /// </summary>
    public static TheoryData<object, int, string[]> EmptyModels => new()
    {
        { new LoginAttributViewModel(), 2, new[] { User, Pass } },
        { new LoginBPViewModel(), 2, new[] { User, Pass } },
        { new LoginTeilnehmerViewModel(), 2, new[] { User, Pass } },
        { new PasswortVergessenAttributViewModel(), 2, new[] { User, "Bitte eine gültige E-Mail-Adresse eingeben." } },
        { new TeilnehmerAnmeldungBPViewModel(), 21, new[] {
            "Bitte den Namen der Firma angeben.", "Bitte eine Anrede auswählen.", "Bitte den Vornamen angeben.", "Bitte den Nachnamen angeben.",
            "Bitte Straße und Hausnummer angeben.", "Bitte die Postleitzahl angeben.", "Bitte den Ort angeben.", "Bitte eine gültige E-Mail-Adresse angeben.",
            "Bitte das Einverständnis des Teilnehmers bestätigen.", "Bitte die Allgemeinen Geschäftsbedingungen akzeptieren.",
            "Bitte den gewünschten Beginn angeben.", "Bitte das Geburtsdatum angeben.", "Bitte einen Studienort auswählen.", "Bitte einen Studiengang auswählen." } },
    };

    // TeilnehmerAnmeldungBP asks for the contact person's and the participant's fields with the same messages.
    [Theory]
    [MemberData(nameof(EmptyModels))]
    public void Empty_forms_give_the_Global_message_of_every_required_field(object model, int count, string[] expected)
    {
        var messages = Validate(model);
        // The count includes duplicates, while the next check compares only distinct texts. For
        // TeilnehmerAnmeldungBPViewModel, 21 results collapse to the 14 listed messages.
        Assert.Equal(count, messages.Count);
        // Both sides are sorted, so the order in which the validator reports errors does not
        // matter.
        Assert.Equal(expected.Order(), messages.Distinct().Order());
    }

    [Fact]
    public void Email_must_be_an_address_and_the_checkboxes_must_be_ticked()
    {
        // The username is set, so the malformed address is the only error, and a valid address
        // then clears it.
        var pw = new PasswortVergessenAttributViewModel { Username = "mmuster", EMail = "keine-adresse" };
        Assert.Equal(new[] { "Bitte eine gültige E-Mail-Adresse eingeben." }, Validate(pw));
        pw.EMail = "m@example.de";
        Assert.Empty(Validate(pw));

        // Fills every required field except AcceptTerms, so the terms message should be the only
        // one left.
        var anmeldung = new TeilnehmerAnmeldungBPViewModel
        {
            Firma = "F", VPAnrede = 1, VPVorname = "V", VPNachname = "N", VPStrasse = "S", VPPlz = "1", VPOrt = "O", VPEmail = "v@f.de",
            Anrede = 2, Vorname = "T", Nachname = "N", Plz = "2", Ort = "O", Strasse = "S", Email = "t@f.de",
            Beginn = DateTime.Today, Geburtstag = DateTime.Today, StudiengangKey = "K", Studiengang = "G", AcceptTeilnehmerData = true,
        };
        Assert.Equal(new[] { "Bitte die Allgemeinen Geschäftsbedingungen akzeptieren." }, Validate(anmeldung));
        anmeldung.AcceptTerms = true;
        Assert.Empty(Validate(anmeldung));
    }
}
