/*
 * Menu entry data whose HasItems is true only when Count is set and above zero: null or 0 gives
 * false, 3 gives true.
 */
namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

public class ContentTemplateItem
{
	public int? Count { get; set; }
	public bool Disabled { get; set; }
	public string IconCssClass { get; set; }
	public int Id { get; set; }
	public bool Visible { get; set; }
	public bool HasItems => Count is > 0;
	public string Title { get; set; } = "";
}
