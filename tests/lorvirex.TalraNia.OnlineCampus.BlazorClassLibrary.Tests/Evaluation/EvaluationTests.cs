/*
 * Tests the Evaluation component with one rating question (type 1) and one free-text question
 * (type 2). Type 1 renders five radio buttons and type 2 a textarea. Clicking the button raises
 * OnSaveEvaluation with the answers in question order, then shows a thank-you text and no button.
 */
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Bewertung = lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Evaluation.Evaluation;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Evaluation;

public class EvaluationTests : CampusTestContext
{
    [Fact]
    public void Rating_and_free_text_answers_are_raised_with_Bewertung_abgeben_then_thanks()
    {
        var fragen = new List<EvaluationViewModel>
        {
            new() { FrageTyp = 1, Frage = "Wie war der Dozent?" },
            new() { FrageTyp = 2, Frage = "Was fehlte?" },
        };
        List<EvaluationViewModel>? gesendet = null;
        var cut = Render<Bewertung>(p => p
            .Add(x => x.EvaluationList, fragen)
            .Add(x => x.OnSaveEvaluation, (List<EvaluationViewModel> l) => gesendet = l));

        Assert.Contains("Wie war der Dozent?", cut.Markup);
        Assert.Equal(5, cut.FindAll("input[type=radio]").Count);
        cut.Find("input[type=radio][value='4']").Change("4");
        cut.Find("textarea").Input("Mehr Beispiele");
        cut.Find("button").Click();

        Assert.NotNull(gesendet);
        // Answers come back as strings in question order: the chosen radio value, then the typed
        // text.
        Assert.Equal(new[] { "4", "Mehr Beispiele" }, gesendet!.Select(f => f.Antwort));
        Assert.Contains("Vielen Dank!", cut.Markup);
        Assert.Empty(cut.FindAll("button"));
    }
}
