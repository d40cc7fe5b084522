/*
 * Campus roles; their values run from 0 in declaration order.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.Enums;

public enum CampusRolle
{
    Admin,
    Dozent,
    Mitarbeiter,
    Student,
    Studienbetrieb,
    Teilnehmer,
    Testphase
}
