/*
 * Blazor component code-behind that holds one evaluation view model, which may be null, and a
 * fixed set of rating choices.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using Microsoft.AspNetCore.Components;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Evaluation;

public partial class FrageRatingItem
{
    public FrageRatingItem(){}

    [Parameter]
    public EvaluationViewModel? EvaluationsItem { get; set; }

    /// <summary>
    /// Five pairs from "1" to "5", where each key equals its value. The setter is public, but this
    /// is not a component parameter.
    /// </summary>
    public List<KeyValuePair<string, string>> DataList { get; set; } = new List<KeyValuePair<string, string>>()
    {
        new KeyValuePair<string,string>("1","1"),
        new KeyValuePair<string,string>("2","2"),
        new KeyValuePair<string,string>("3","3"),
        new KeyValuePair<string,string>("4","4"),
        new KeyValuePair<string,string>("5","5")
    };
}
