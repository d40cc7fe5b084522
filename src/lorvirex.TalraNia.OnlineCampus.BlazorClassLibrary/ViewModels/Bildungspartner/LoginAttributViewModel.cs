/*
 * Login form model that adds required username and password fields to LoginViewModel, with labels
 * and error texts from the Global resources.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Resources;
using System.ComponentModel.DataAnnotations;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Bildungspartner;

public class LoginAttributViewModel : LoginViewModel
{
    [Display(ResourceType = typeof(Global), Name = nameof(Global.Form_Username))]
    [Required(ErrorMessageResourceName = nameof(Global.Form_Username_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Username { get; set; }

    [Display(ResourceType = typeof(Global), Name = nameof(Global.Form_Password))]
    [Required(ErrorMessageResourceName = nameof(Global.Form_Password_Error),
        ErrorMessageResourceType = typeof(Global))]
    public string Password { get; set; }
}
