/*
 * Carries what a seminar unit view shows: dates, place, description and remark with their
 * visibility flags, webinar link, recordings, detail lines, lecturers, scripts, evaluation items
 * and permission flags. Every list starts empty and SeminarOrt starts as a new instance, so a
 * fresh object can be iterated without null checks.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;

public class SeminarEinheitViewModel
{
    public int SeminarFormId { get; set; }
    public DateTime Von { get; set; }
    public DateTime? Bis { get; set; }
    public string DatumsAngabe { get; set; } = "";
    public string OrtsAngabe { get; set; } = "";
    public int? OrtId { get; set; }
    public SeminarOrtViewModel SeminarOrt { get; set; } = new();
    public string? Beschreibung { get; set; }
    public bool BeschreibungAnzeigen { get; set; }
    public string Bemerkung { get; set; } = "";
    public bool BemerkungAnzeigen { get; set; }
    public bool ShowUrls { get; set; }
    public bool Freigabe { get; set; }
    public string WebinarLink { get; set; } = "";
    public bool IsZoomVeranstaltung { get; set; }
    public bool IsZoomAufzeichnungSeminarFormOk { get; set; }
    public bool AufzeichnungenVisible { get; set; }
    public List<string> Aufzeichnungen { get; set; } = new();
    public List<SeminarEinheitDetailViewModel> SeminarDetails { get; set; } = new();

    public List<DozentenViewModel> Dozenten { get; set; } = new();
    /// <summary>
    /// A null list makes Count null, and null &gt; 0 is false, so HasDozenten, HasSkripte and
    /// HasDokumente are false for null and for empty lists alike.
    /// </summary>
    public bool HasDozenten => Dozenten?.Count > 0;
    public List<SeminarSkripteViewModel> Skripte { get; set; } = new();
    public bool HasSkripte => Skripte?.Count > 0;
    public bool HasDokumente => SeminarOrt?.Dokumente?.Count > 0;
    public List<EvaluationViewModel> EvaluationItems { get; set; } = new();
    public bool CanEvaluate { get; set; }
    public bool HasQualifikationen { get; set; }
    public bool HasTeilnehmerRatings { get; set; }
    public bool HasTeilnehmer { get; set; }
}
