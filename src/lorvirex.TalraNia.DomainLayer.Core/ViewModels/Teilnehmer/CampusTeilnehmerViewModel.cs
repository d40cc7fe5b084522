/*
 * A participant's campus state; CurrentKurs is null when no current course is set.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

public class CampusTeilnehmerViewModel
{
    public bool IsAnmeldecenterOnly { get; set; }
    public bool HasOffeneAkten { get; set; }
    public KursBaseViewModel? CurrentKurs { get; set; }
}
