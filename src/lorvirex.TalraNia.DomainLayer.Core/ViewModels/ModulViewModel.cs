/*
 * A module's documents and its teaching units; both lists start empty.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class ModulViewModel
{
    public List<ModulDokumenteViewModel> ModulDokumente { get; set; } = new();
    public List<StudiumLhModulViewModel> StudiumLehreinheiten { get; set; } = new();
}
