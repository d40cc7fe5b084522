/*
 * Pairs a server directory with a virtual directory, both held as strings.
 */
namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;

public class VirtualDirectoryViewModel
{
    public string ServerDirectory { get; set; } = null!;

    public string VirtualDirectory { get; set; } = null!;
}
