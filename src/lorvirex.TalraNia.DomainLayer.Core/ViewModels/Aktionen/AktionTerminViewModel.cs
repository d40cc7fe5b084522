/*
 * One Aktion date for the online campus list, as deserialized by AktionenHttpClient.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;

public class AktionTerminViewModel
{
    public int IDAktion { get; set; }
    public string GetErstenTerminNoBreak { get; set; } = "";
    public string PublishHeadline { get; set; } = "";
    public string PublishText { get; set; } = "";
}
