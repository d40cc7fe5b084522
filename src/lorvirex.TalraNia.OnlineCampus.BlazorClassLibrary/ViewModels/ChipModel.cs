/*
 * Data for one chip: its text, an optional Telerik font icon, and flags for disabled and
 * removable.
 */
using Telerik.FontIcons;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

public class ChipModel
{
    public string? Text { get; set; }

    public FontIcon? Icon { get; set; }
    public bool Disabled { get; set; }
    public bool Removable { get; set; }
}
