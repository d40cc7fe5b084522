/*
 * An e-mail to send; only Subject is required, and Required rejects its empty default.
 */
using System.ComponentModel.DataAnnotations;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class EmailItem
{
    [Required(ErrorMessage = "Bitte gib einen Betreff an.")]
    public string Subject { get; set; } = "";
    public string MailBody { get; set; } = "";
    public string MailFrom { get; set; } = "";
    public string? CcSender { get; set; }
}
