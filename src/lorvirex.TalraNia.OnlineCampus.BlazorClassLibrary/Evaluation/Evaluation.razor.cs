/*
 * Blazor component code-behind that takes a list of evaluation view models from its parent and,
 * when clicked, hides itself and hands the same list back through a callback.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Evaluation;

public partial class Evaluation
{
    public Evaluation() { }

    [Parameter]
    public List<EvaluationViewModel>? EvaluationList { get; set; }
    
    [Parameter]
    public EventCallback<List<EvaluationViewModel>> OnSaveEvaluation { get; set; }

    [Inject]
    private FontAwesomeIconClasses fontAwesome { get; set; } = default!;

    public bool ShowEvaluation { get; set; } = true;
    
    private async Task OnSaveEvaluationClickHandler(MouseEventArgs args)
    {
        // This is cleared before the callback is awaited, and nothing shown here sets it back to
        // true.
        ShowEvaluation = false;

        await OnSaveEvaluation.InvokeAsync(EvaluationList);
    }
}
