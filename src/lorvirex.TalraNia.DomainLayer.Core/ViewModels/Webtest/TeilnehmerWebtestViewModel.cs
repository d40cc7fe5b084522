namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Webtest;

public class TeilnehmerWebtestViewModel
{
}
