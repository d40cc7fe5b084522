/*
 * A teaching unit of a module with its dates, file data and download state. DateigroeßeInMB
 * formats DateiMB with one decimal and group separators in the current culture. For example, 12.36
 * gives "12.4 MB" in English and "12,4 MB" in German.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels;

public class StudiumLhModulViewModel
{
    public int ModulLehreinheitTemplateID { get; set; }
    public string Name { get; set; } = "";
    public DateTime VersandDatum { get; set; }
    public DateTime VerfuegBarAb { get; set; }
    public bool DateiVorhanden { get; set; }
    public double DateiMB { get; set; }
    public string DateigroeßeInMB => $"{DateiMB:N1} MB";
    public string VirtualFilePath { get; set; } = "";
    public string? Dateiname { get; set; }
    public bool Downloaded { get; set; }
    public string Druckvorstufe { get; set; } = "";
    public string LehrformId { get; set; } = "";
    public byte[]? PdfBytes { get; set; }
    public bool LoadPdfBytes { get; set; }
}
