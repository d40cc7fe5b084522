/*
 * Base data for one course: its key, status and area, the CampusRolle held in it, and flags for
 * alumni status, modular display, achievements and community functions.
 */
using lorvirex.TalraNia.DomainLayer.Core.Enums;

namespace lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;

public class KursBaseViewModel
{
    public string KursKey { get; set; } = "";
    public string? StatusId { get; set; }
    public int? BereichId { get; set; }
    public CampusRolle Rolle { get; set; }
    public bool IsAlumni { get; set; }
    public bool ModulareDarstellung { get; set; }
    public bool HasLeistungen { get; set; }
    public bool CommunityFunktionen { get; set; }
}
