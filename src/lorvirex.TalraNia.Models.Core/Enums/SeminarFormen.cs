/*
 * Forms of seminar units, numbered implicitly 0 to 5 in order.
 */
namespace lorvirex.TalraNia.Models.Core.Enums;

public enum SeminarFormen
{
    Pruefung,
    Klausur,
    Webinar,
    OnlineSeminar,
    Seminar,
    OnlineTutorium
}
