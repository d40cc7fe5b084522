/*
 * Names a grid and lists its hidden columns; HiddenColumns stays null until assigned.
 */
namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

public class GridSettings
{
    public string Name { get; set; } = null!;
    public List<string> HiddenColumns { get; set; }
}
