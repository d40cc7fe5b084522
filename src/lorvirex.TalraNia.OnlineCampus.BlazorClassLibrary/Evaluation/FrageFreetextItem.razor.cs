/*
 * Blazor component code-behind that holds a single evaluation view model from its parent, which
 * may be null.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using Microsoft.AspNetCore.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Evaluation;

public partial class FrageFreetextItem
{
    public FrageFreetextItem(){}

    [Parameter]
    public EvaluationViewModel? EvaluationsItem { get; set; }
}
