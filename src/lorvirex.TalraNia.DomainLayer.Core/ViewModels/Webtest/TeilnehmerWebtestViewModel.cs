/*
 * Wraps the achievement that a web test is started for.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Webtest;

public class TeilnehmerWebtestViewModel
{
    public TeilnehmerLeistung? Leistung { get; set; }
}
