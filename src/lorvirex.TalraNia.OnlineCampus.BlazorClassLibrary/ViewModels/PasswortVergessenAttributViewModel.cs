/*
 * Password-reset form model that adds a required username and a validated e-mail field to
 * PasswortVergessenViewModel, with labels and messages from the Global resources.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Resources;
using System.ComponentModel.DataAnnotations;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

public class PasswortVergessenAttributViewModel : PasswortVergessenViewModel
{
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Form_Username))]
    [Required(ErrorMessageResourceName = nameof(Global.Form_Username_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Username { get; set; }

    /// <summary>
    /// Required catches blank input and EmailAddress checks the format; both report
    /// Form_EMail_Error, so the user sees one text for either failure.
    /// </summary>
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Form_EMail))]
    [Required(ErrorMessageResourceName = nameof(Global.Form_EMail_Error),
        ErrorMessageResourceType = typeof(Global))]
    [EmailAddress(ErrorMessageResourceName = nameof(Global.Form_EMail_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string EMail { get; set; } = null!;
}
