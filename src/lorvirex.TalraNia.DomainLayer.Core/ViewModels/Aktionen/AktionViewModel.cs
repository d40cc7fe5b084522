/*
 * One Aktion as read by AktionenHttpClient.GetAktionenAsync: its texts, interest areas, date
 * options, and the settings for which form parts it uses. All lists start empty. Most flags are
 * bool?, so each flag has three states: true, false and unset. Code that reads them has to choose
 * what null means.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;

public class AktionViewModel
{
    public int IdAktion { get; set; }
    public string Aktion1 { get; set; } = "";
    public string AktionText { get; set; } = "";
    public string Abschlusstext { get; set; } = "";
    public List<InteressensGebietViewModel> Interessensgebiete { get; set; } = new();
    public bool? OptionenMehrfachAuswahl { get; set; }
    public List<TerminViewModel> Termine { get; set; } = new();

    /// <summary>
    /// These settings cover the person count, the optional form sections and the upload. For the
    /// upload they give the description, the maximum size and the allowed extensions.
    /// </summary>
    public bool? Personen { get; set; }
    public int? MaxPersonen { get; set; }
    public bool? UseTelefon { get; set; }
    public bool? UseGeburtstag { get; set; }
    public bool? UseAdresse { get; set; }
    public bool? UseFirma { get; set; }
    public bool? UseTeilnehmernummer { get; set; }
    public bool? UseFreiText { get; set; }
    public string FreiTextHeadline { get; set; } = "";
    public bool? Upload { get; set; }
    public string UploaderDescription { get; set; } = "";
    public int? MaximumSize { get; set; }
    public string? AllowedExtensions { get; set; }

    /// <summary>
    /// These per-field flags are named after the matching InfoTagViewModel fields.
    /// </summary>
    public bool? Vorname { get; set; }
    public bool? Name { get; set; }
    public bool? Geburtstag { get; set; }
    public bool? Teilnehmernummer { get; set; }
    public bool? Email { get; set; }
    public bool? Ort { get; set; }
    public bool? PLZ { get; set; }
    public bool? Strasse { get; set; }
    public bool? Telefon { get; set; }
    public bool? FirmaPflicht { get; set; }
}
