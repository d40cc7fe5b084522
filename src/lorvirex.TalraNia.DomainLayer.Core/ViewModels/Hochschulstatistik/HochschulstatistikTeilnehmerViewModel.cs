/*
 * Collects a participant's answers for the university statistics in three steps. The steps cover
 * the entrance qualification, the enrolment history and the completed examinations. Answers are
 * stored as strings in the EF-numbered fields. The semester-count int? properties are views over
 * EF021, EF022, EF023 and EF025. They parse the string when read and write the number's text when
 * set, so both names always show the same value.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Hochschulstatistik;

public class HochschulstatistikTeilnehmerViewModel
{
    // Schritt 1: Personenangaben, Hochschulzugangsberechtigung
    public string? EF033Wert { get; set; }
    public int? HochschulzugangsberechtigungJahr { get; set; }
    public int? SelectedSchulabschlussEF118Wert { get; set; }
    public string? EF118Wert { get; set; }
    public string? SelectedStadtartEF119Wert { get; set; }
    public string? EF119Wert { get; set; }
    public bool HasBerufsausbildung { get; set; }
    public bool HasPraktikum { get; set; }

    // Schritt 2: Ersteinschreibung, Zweithörer, Studium
    public bool IsAusland { get; set; }
    public string? EF017Wert { get; set; }
    public string? EF018Wert { get; set; }
    public string? EF019Wert { get; set; }
    public int? AndereHochschuleEingeschriebenJahr { get; set; }
    public string? EF021Wert { get; set; }
    public string? EF022Wert { get; set; }
    public string? EF023Wert { get; set; }

    public int? AndereHochschuleAnzahlHochschulsemester
    {
        // For example, EF021Wert "4" reads as 4, while "vier" or null read as null. Setting 3
        // stores "3", and setting null clears the string.
        get => ToInt(EF021Wert);
        set => EF021Wert = value?.ToString();
    }

    public int? AndereHochschuleAnzahlUrlaubssemester
    {
        get => ToInt(EF022Wert);
        set => EF022Wert = value?.ToString();
    }

    public int? AndereHochschuleAnzahlPraxissemester
    {
        get => ToInt(EF023Wert);
        set => EF023Wert = value?.ToString();
    }

    public bool IsZweitesStudium { get; set; }
    public string? EF025Wert { get; set; }
    public string? EF026Wert { get; set; }

    public int? AndereHochschuleAnzahlUnterbrechungssemester
    {
        get => ToInt(EF025Wert);
        set => EF025Wert = value?.ToString();
    }

    // Name der Einschreibungsart "Zweithörer" im Katalog (EF033)
    public bool IsZweithoerer => EF033Wert == "Zweithörer";
    public bool IsZweithoererAndereHochschuleAusland { get; set; }
    public string? EF060Wert { get; set; }
    public string? EF061Wert { get; set; }
    public string? EF062Wert { get; set; }
    public string? EF063Wert { get; set; }
    public string? EF064Wert { get; set; }
    public bool IsVorherAndereHochschule { get; set; }
    public bool IsVorherAndereHochschuleAusland { get; set; }
    public string? EF071Wert { get; set; }
    public string? EF072Wert { get; set; }
    public string? EF073Wert { get; set; }
    public string? EF074Wert { get; set; }
    public string? EF075Wert { get; set; }

    // Schritt 3: Abgeschlossene Prüfungen
    public bool HasAbgeschlossenePruefungen { get; set; }
    public bool IsErstePruefungAusland { get; set; }
    public string? EF089Wert { get; set; }
    public string? EF090Wert { get; set; }
    public string? EF091Wert { get; set; }
    public string? EF092Wert { get; set; }
    public string? EF093Wert { get; set; }
    public string? EF097Wert { get; set; }
    public string? EF098Wert { get; set; }
    public DateTime? PruefungsdatumErstePruefung { get; set; }
    public bool IsZweitePruefungAusland { get; set; }
    public string? EF103Wert { get; set; }
    public string? EF104Wert { get; set; }
    public string? EF105Wert { get; set; }
    public string? EF106Wert { get; set; }
    public string? EF107Wert { get; set; }
    public string? EF111Wert { get; set; }
    public string? EF112Wert { get; set; }
    public DateTime? PruefungsdatumZweitePruefung { get; set; }

    /// <summary>
    /// TryParse uses the current culture and allows surrounding whitespace and a sign. So " 5 "
    /// gives 5, while "5.0", an empty string or null give null.
    /// </summary>
    private static int? ToInt(string? wert) => int.TryParse(wert, out var zahl) ? zahl : null;
}
