/*
 * Seminar form codes with the explicit numeric values 3, 6 and 7.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.Constants;

public enum SeminarFormCodes
{
    Lernzielpfuefung = 3,
    Online = 6,
    Online_mit_Zeugnis = 7
}
