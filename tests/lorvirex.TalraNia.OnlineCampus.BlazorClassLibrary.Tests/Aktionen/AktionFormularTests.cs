/*
 * Tests the Aktion registration form with bUnit. Each test renders it from a Bewerbertag model,
 * fills or skips inputs through DOM events and submits. It then checks what reached OnAnmelden,
 * which validation messages appear, which fields are shown and what Zurueck received. The
 * callbacks append to the anmeldungen and zurueck lists; xUnit builds a new class instance for
 * each test, so both lists start empty every time. The constructor registers the backend clients
 * and makes the JS upload call return a fixed stored path, which the successful test expects back
 * in TeilnehmerUploads.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Aktionen;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.AspNetCore.Components.Forms;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Aktionen;

public class AktionFormularTests : CampusTestContext, IClassFixture<Backend>
{
    private const string SaveUrl = "https://aktionen.example/api/upload";
    /// <summary>
    /// Holds one entry per OnAnmelden call; the validation tests assert it stays empty when a
    /// submit is blocked.
    /// </summary>
    private readonly List<InfoTagViewModel> anmeldungen = new();
    private readonly List<bool> zurueck = new();

    public AktionFormularTests(Backend backend)
    {
        backend.AddClients(Services);
        // Any invocation of the JS upload function answers "uploads/lebenslauf.pdf"; the first
        // test reads that value back as the upload's filename and checks that argument 1 was
        // SaveUrl.
        JSInterop.Setup<string?>("telerikStandIn.upload", _ => true).SetResult("uploads/lebenslauf.pdf");
    }

    /// <summary>
    /// By default the model requires an upload and offers single choice. It has interests 4 and 5
    /// and dates 2011 and 2012, which are the radio values Waehlen picks, and it flags phone, first
    /// name, last name and e-mail as fields to ask for.
    /// </summary>
    private static AktionViewModel Bewerbertag(bool upload = true, bool mehrfach = false) => new()
    {
        IdAktion = 201,
        Aktion1 = "Bewerbertag Duales Studium",
        AktionText = "<p>Lade Deinen Lebenslauf hoch.</p>",
        Abschlusstext = "<p>Vielen Dank. Wir melden uns bei Dir.</p>",
        Interessensgebiete = [new() { IdInt = 4, Interesse = "Vorlesung mit Übung" }, new() { IdInt = 5, Interesse = "Nur Vorlesung" }],
        OptionenMehrfachAuswahl = mehrfach,
        Termine = [new() { Id = 2011, OrtUhrzeit = "Hamburg, 12.03.2027" }, new() { Id = 2012, OrtUhrzeit = "Köln, 19.03.2027" }],
        UseTelefon = true,
        Telefon = true,
        Upload = upload,
        UploaderDescription = "Lebenslauf als PDF",
        MaximumSize = 2,
        AllowedExtensions = "pdf, .docx",
        Vorname = true,
        Name = true,
        Email = true,
    };

    /// <summary>
    /// Fachbereich is fixed at 2; each callback appends to a list so the asserts can count how
    /// often it fired.
    /// </summary>
    private IRenderedComponent<AktionFormular> RenderFormular(AktionViewModel aktion) => Render<AktionFormular>(p => p
        .Add(x => x.Aktion, aktion)
        .Add(x => x.Fachbereich, 2)
        .Add(x => x.UploadSaveUrl, SaveUrl)
        .Add(x => x.OnAnmelden, (InfoTagViewModel i) => anmeldungen.Add(i))
        .Add(x => x.Zurueck, (bool b) => zurueck.Add(b)));

    /// <summary>
    /// Fills every field the default Bewerbertag asks for, plus the privacy consent. It picks no
    /// option, date or file, so each test adds only what it checks.
    /// </summary>
    private static void Ausfuellen(IRenderedComponent<AktionFormular> cut)
    {
        cut.Find("select#Anrede").Change("Frau");
        cut.Find("#Vorname").Input("Erika");
        cut.Find("#Name").Input("Muster");
        cut.Find("#mail").Input("erika@example.de");
        cut.Find("#telefon").Input("0341 123456");
        cut.Find("#Datenschutz").Change(true);
    }

    private static List<string> Meldungen(IRenderedComponent<AktionFormular> cut) =>
        cut.FindAll(".validation-message").Select(m => m.TextContent).ToList();

    /// <summary>
    /// Finds the radio input by its value attribute. Interest ids and date ids share this selector,
    /// so they must not overlap (4 and 5 against 2011 and 2012), or the wrong group could be
    /// matched.
    /// </summary>
    private static void Waehlen(IRenderedComponent<AktionFormular> cut, string wert) =>
        cut.Find($"input[type=radio][value='{wert}']").Change(wert);

    [Fact]
    public void Filled_form_with_upload_raises_OnAnmelden_and_shows_the_closing_text()
    {
        var cut = RenderFormular(Bewerbertag());
        Assert.Equal("Bewerbertag Duales Studium", cut.Find("h3").TextContent);

        Ausfuellen(cut);
        Waehlen(cut, "5");      // option
        Waehlen(cut, "2012");   // Termin
        cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("%PDF", "lebenslauf.pdf"));
        cut.Find("form").Submit();

        // The file goes out on submit, not when it is chosen: exactly one JS upload call is
        // expected, posting to SaveUrl.
        Assert.Equal(SaveUrl, JSInterop.Invocations["telerikStandIn.upload"].Single().Arguments[1]);
        var infoTag = Assert.Single(anmeldungen);
        Assert.Equal((201, "Frau", "Erika", "Muster", "erika@example.de", "0341 123456", 2012),
            (infoTag.Aktion, infoTag.Anrede, infoTag.Vorname, infoTag.Name, infoTag.EMail, infoTag.Telefon, infoTag.Termin));
        Assert.Equal([5], infoTag.InteressensGebieteIds);
        Assert.Equal("uploads/lebenslauf.pdf", Assert.Single(infoTag.TeilnehmerUploads).filename);
        // On success the form disappears and the Aktion's closing text is rendered in its place.
        Assert.Empty(cut.FindAll("form"));
        Assert.Contains("Vielen Dank. Wir melden uns bei Dir.", cut.Markup);
    }

    [Fact]
    public void Missing_fields_asked_for_by_the_Aktion_show_messages_and_raise_nothing()
    {
        var cut = RenderFormular(Bewerbertag(upload: false));
        cut.Find("#Vorname").Input("Erika");

        // Only the first name is filled, yet the first submit reports just the missing Anrede.
        cut.Find("form").Submit();
        Assert.Equal(["Bitte eine Anrede auswählen."], Meldungen(cut));

        // the flagged fields are checked once the attribute rules pass (DataAnnotations order)
        cut.Find("select#Anrede").Change("Herr");
        cut.Find("form").Submit();
        Assert.Equal(
            ["Bitte einen Nachnamen angeben.", "Bitte eine E-Mail-Adresse angeben.",
             "Bitte eine Telefonnummer angeben.", "Bitte die Datenschutzbestimmung akzeptieren."],
            Meldungen(cut));
        Assert.Empty(anmeldungen);
    }

    [Fact]
    public void Required_upload_missing_shows_the_warning_and_raises_nothing()
    {
        var cut = RenderFormular(Bewerbertag());
        Ausfuellen(cut);

        cut.Find("form").Submit();

        // The missing-file warning is rendered inside #uploader, not as a validation message; the
        // form stays visible.
        Assert.Contains("Bitte laden Sie die erforderliche Datei hoch.", cut.Find("#uploader").TextContent);
        Assert.Empty(anmeldungen);
        Assert.NotEmpty(cut.FindAll("form"));
    }

    [Fact]
    public void Multiple_choice_sends_the_ticked_options_only()
    {
        var cut = RenderFormular(Bewerbertag(upload: false, mehrfach: true));
        Ausfuellen(cut);

        cut.Find("#Option_4").Change(true);
        cut.Find("#Option_5").Change(true);
        // Ticking 4 and 5 and then unticking 4 shows that unticking removes the id, leaving only
        // 5.
        cut.Find("#Option_4").Change(false);
        cut.Find("form").Submit();

        Assert.Equal([5], Assert.Single(anmeldungen).InteressensGebieteIds);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Shows_the_fields_the_Aktion_flags_ask_for(bool an)
    {
        var aktion = Bewerbertag(upload: an);
        // One value switches every optional field and the upload on or off, so the loop below
        // checks presence or absence of all eleven ids in one pass.
        aktion.UseTelefon = aktion.Personen = aktion.UseGeburtstag = aktion.UseAdresse = an;
        aktion.UseFirma = aktion.UseTeilnehmernummer = an;

        var cut = RenderFormular(aktion);

        foreach (var id in new[] { "#telefon", "#personen", "#Geburtstag", "#land", "#plz", "#ort", "#strasse", "#firma", "#firmenzusatz", "#teilnehmernummer", "#uploader" })
        {
            Assert.Equal(an, cut.FindAll(id).Count == 1);
        }
        // Vorname is present whichever way the flags are set.
        Assert.Single(cut.FindAll("#Vorname"));
    }

    [Fact]
    public void Zurueck_raises_Zurueck_and_leaves_the_form_without_closing_text()
    {
        var cut = RenderFormular(Bewerbertag());

        cut.FindAll("button").Single(b => b.TextContent.Contains("Zurück zur Aktionsübersicht")).Click();

        // The back button passes false to Zurueck and hides the form without showing the closing
        // text.
        Assert.Equal([false], zurueck);
        Assert.Empty(cut.FindAll("form"));
        Assert.DoesNotContain("Vielen Dank", cut.Markup);
        Assert.Empty(anmeldungen);
    }
}
