/*
 * One tracking event: its kind and a free-text value.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class OCTrackingViewModel
{
    public OCTrackingTypes EventTyp { get; set; }
    public string Value { get; set; } = "";
}
