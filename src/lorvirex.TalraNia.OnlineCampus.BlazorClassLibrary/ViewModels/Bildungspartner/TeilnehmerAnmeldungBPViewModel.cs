/*
 * Registration form model built on TeilnehmerAnmeldungViewModel, adding a company field, two sets
 * of salutation, name and address fields, contact data, start and birth dates, a study choice and
 * two confirmation checkboxes. Validation uses DataAnnotations: Required for mandatory fields, and
 * Range for checkboxes that must be ticked. Every label and error text is named through nameof on
 * Global, so renaming a resource key breaks the build rather than the form.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Resources;
using System.ComponentModel.DataAnnotations;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Bildungspartner;

public class TeilnehmerAnmeldungBPViewModel : TeilnehmerAnmeldungViewModel
{
    /// <summary>
    /// Required on a string rejects null, empty and whitespace-only input, and the error text is
    /// looked up by resource name in Global.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Firma))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Firma_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Firma { get; set; }

    /// <summary>
    /// Nullable so an unselected salutation stays null and Required can fail; a plain int would
    /// default to 0 and always pass Required.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Salutation))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Salutation_Error),
        ErrorMessageResourceType = typeof(Global))]
    public int? VPAnrede { get; set; }

    /// <summary>
    /// The VP-prefixed fields form a separate set of name and address fields that reuse the same
    /// resource labels and messages as the unprefixed fields further down.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Vorname))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Vorname_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string VPVorname { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Nachname))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Nachname_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string VPNachname { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Strasse))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Strasse_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string VPStrasse { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_PLZ))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_PLZ_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string VPPlz { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Ort))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Ort_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string VPOrt { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Email))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Email_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string VPEmail { get; set; }

    /// <summary>
    /// Has no Required attribute, so the phone number may be left empty.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Telefon))]
    public string VPTelefon { get; set; }

    /// <summary>
    /// A Range over bool from true to true accepts only true: an unchecked box (false) falls
    /// outside the range and raises the resource message. Required could not enforce this, since a
    /// bool is never null.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Teilnehmer_Bestaetigung))]
    [Range(typeof(bool), "true", "true",
        ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Teilnehmer_Bestaetigung_Error),
        ErrorMessageResourceType = typeof(Global))]
    public bool AcceptTeilnehmerData { get; set; }

    /// <summary>
    /// Same true-only rule as AcceptTeilnehmerData, with its own error message.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_AGB))]
    [Range(typeof(bool), "true", "true",
        ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_AGB_Error),
        ErrorMessageResourceType = typeof(Global))]
    public bool AcceptTerms { get; set; }

    /// <summary>
    /// Shares the salutation label and error resource with VPAnrede, so both fields show identical
    /// text on failure.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Salutation))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Salutation_Error),
        ErrorMessageResourceType = typeof(Global))]
    public int? Anrede { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Vorname))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Vorname_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Vorname { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Nachname))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Nachname_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Nachname { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_PLZ))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_PLZ_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Plz { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Ort))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Ort_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Ort { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Strasse))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Strasse_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Strasse { get; set; }

    /// <summary>
    /// Only Required applies here, so any non-blank text passes.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Email))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Email_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Email { get; set; }

    /// <summary>
    /// A nullable date lets an empty picker leave null for Required to reject; a plain DateTime
    /// would hold MinValue and pass.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Beginn))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Beginn_Error),
        ErrorMessageResourceType = typeof(Global))]
    public DateTime? Beginn { get; set; }

    /// <summary>
    /// Nullable for the same reason as Beginn.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Birthday))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Birthday_Error),
        ErrorMessageResourceType = typeof(Global))]
    public DateTime? Geburtstag { get; set; }

    /// <summary>
    /// Has neither Display nor validation attributes, so it is optional and gets no resource label.
    /// </summary>
    public string Telefon { get; set; }

    /// <summary>
    /// Labelled with the Studiengang_Ort resource, while the next field uses the Studiengang
    /// resource; both fields must be filled.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Studiengang_Ort))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Studiengang_Ort_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string StudiengangKey { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Anmeldung_Bildungspartner_Studiengang))]
    [Required(ErrorMessageResourceName = nameof(Global.Anmeldung_Bildungspartner_Studiengang_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Studiengang { get; set; }
}
