/*
 * Holds one text by key and variant, with a flag for HTML content.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Texte;

public class A1TexteViewModel
{
    public string? TextKey { get; set; }
    public int? Variante { get; set; }
    public string? Text { get; set; }
    public bool? IsHtml { get; set; }
}
