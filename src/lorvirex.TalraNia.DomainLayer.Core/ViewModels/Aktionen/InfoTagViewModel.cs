/*
 * Holds an info-day registration that is posted by AktionenHttpClient.WriteInfoTagAsync and
 * validates it. A Required attribute checks Anrede. Validate adds one error for each field whose
 * Required flag is set but whose value is blank or null, and one more when Datenschutz is false.
 * The flags travel with the data, so whoever fills the model must set them before validation runs.
 */
using System.ComponentModel.DataAnnotations;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;

public class InfoTagViewModel : IValidatableObject
{
    public int Aktion { get; set; }

    /// <summary>
    /// Required rejects empty and whitespace-only strings by default, so an untouched Anrede fails
    /// validation.
    /// </summary>
    [Required(ErrorMessage = "Bitte eine Anrede auswählen.")]
    public string Anrede { get; set; } = "";
    public string Vorname { get; set; } = "";
    public string Name { get; set; } = "";
    public string EMail { get; set; } = "";
    public string Telefon { get; set; } = "";
    public DateTime? Geburtstag { get; set; }
    public int? Personen { get; set; }
    public string Land { get; set; } = "";
    public string PLZ { get; set; } = "";
    public string Ort { get; set; } = "";
    public string Strasse { get; set; } = "";
    public string Firma { get; set; } = "";
    public string Firmenzusatz { get; set; } = "";
    public string Teilnehmernummer { get; set; } = "";
    public string Freitext { get; set; } = "";
    public bool Infomaterial { get; set; }
    public bool Datenschutz { get; set; }

    public List<int> InteressensGebieteIds { get; set; } = new();
    public int OptionsId { get; set; }
    public int? Termin { get; set; }
    public List<AktionUploadViewModel> TeilnehmerUploads { get; set; } = new();

    /// <summary>
    /// These flags are plain data and are not derived from an AktionViewModel here.
    /// </summary>
    public bool VornameRequired { get; set; }
    public bool NameRequired { get; set; }
    public bool GeburtstagRequired { get; set; }
    public bool TeilnehmernummerRequired { get; set; }
    public bool EmailRequired { get; set; }
    public bool OrtRequired { get; set; }
    public bool PLZRequired { get; set; }
    public bool StrasseRequired { get; set; }
    public bool LandRequired { get; set; }
    public bool TelefonRequired { get; set; }
    public bool FirmaRequired { get; set; }
    public bool UploadRequired { get; set; }
    public bool TermineRequired { get; set; }

    /// <summary>
    /// The checks run in a fixed order and are lazy through yield, so results appear only as the
    /// caller enumerates them. For example, VornameRequired true, Vorname set to a single space and
    /// Datenschutz false give two results. The first is the missing first-name message on Vorname,
    /// and the second is the privacy message on Datenschutz.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (VornameRequired && string.IsNullOrWhiteSpace(Vorname))
            yield return Fehlt("einen Vornamen", nameof(Vorname));
        if (NameRequired && string.IsNullOrWhiteSpace(Name))
            yield return Fehlt("einen Nachnamen", nameof(Name));
        if (EmailRequired && string.IsNullOrWhiteSpace(EMail))
            yield return Fehlt("eine E-Mail-Adresse", nameof(EMail));
        if (TelefonRequired && string.IsNullOrWhiteSpace(Telefon))
            yield return Fehlt("eine Telefonnummer", nameof(Telefon));
        // Geburtstag and Termin are nullable values, so these checks test for null rather than for
        // blank text.
        if (GeburtstagRequired && Geburtstag is null)
            yield return Fehlt("ein Geburtsdatum", nameof(Geburtstag));
        if (LandRequired && string.IsNullOrWhiteSpace(Land))
            yield return Fehlt("ein Land", nameof(Land));
        if (PLZRequired && string.IsNullOrWhiteSpace(PLZ))
            yield return Fehlt("eine Postleitzahl", nameof(PLZ));
        if (OrtRequired && string.IsNullOrWhiteSpace(Ort))
            yield return Fehlt("einen Ort", nameof(Ort));
        if (StrasseRequired && string.IsNullOrWhiteSpace(Strasse))
            yield return Fehlt("eine Straße", nameof(Strasse));
        if (FirmaRequired && string.IsNullOrWhiteSpace(Firma))
            yield return Fehlt("eine Firma", nameof(Firma));
        if (TeilnehmernummerRequired && string.IsNullOrWhiteSpace(Teilnehmernummer))
            yield return Fehlt("eine Teilnehmernummer", nameof(Teilnehmernummer));
        if (TermineRequired && Termin is null)
            yield return Fehlt("einen Termin", nameof(Termin));
        // This check depends on no flag, so every registration must have Datenschutz set to pass.
        if (!Datenschutz)
            yield return new ValidationResult("Bitte die Datenschutzbestimmung akzeptieren.", [nameof(Datenschutz)]);
    }

    /// <summary>
    /// Builds "Bitte {was} angeben." and ties it to exactly one member name, so the error is shown
    /// at that field.
    /// </summary>
    private static ValidationResult Fehlt(string was, string feld) =>
        new($"Bitte {was} angeben.", [feld]);
}
