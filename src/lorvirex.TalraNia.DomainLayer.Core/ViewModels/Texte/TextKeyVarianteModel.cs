/*
 * Pairs a text key, empty by default, with an optional variant id.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Texte;

public class TextKeyVarianteModel
{
    public string TextKey { get; set; } = "";
    public int? VariantenId { get; set; }
}
