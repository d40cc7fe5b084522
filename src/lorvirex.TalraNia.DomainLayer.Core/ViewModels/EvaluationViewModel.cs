/*
 * One evaluation question with its numeric type and the answer given.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class EvaluationViewModel
{
    public int FrageTyp { get; set; }
    public string Frage { get; set; } = "";
    public string Antwort { get; set; } = "";
}
