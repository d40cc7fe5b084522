/*
 * One participant's rating of an item, with dates, an average score, an optional comment and
 * per-question answers; both flags are computed each time they are read.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

public class TeilnehmerRatingViewModel
{
    public string ForeignKey { get; set; } = "";
    public string Titel { get; set; } = "";
    public DateTime Datum { get; set; }
    public DateTime? BezugsDatum { get; set; }
    public double AverageBewertung { get; set; }
    /// <summary>
    /// Worked example: an average of 3.6 is under 4 but at least 3, so this gives warning; 2.9, or
    /// an unset 0, gives danger.
    /// </summary>
    public string RatingCssClass => GetCssClassFromRating(AverageBewertung);
    public string? Kommentar { get; set; }
    public bool HatKommentar => !string.IsNullOrWhiteSpace(Kommentar);
    public List<EvaluationViewModel> Ratings { get; set; } = new();

    // Skala 1 (schlechteste) bis 5 (beste Bewertung)
    public static string GetCssClassFromRating(double rating) => rating switch
    {
        >= 4 => "success",
        >= 3 => "warning",
        _ => "danger"
    };
}
