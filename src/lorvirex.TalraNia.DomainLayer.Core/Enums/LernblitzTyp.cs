/*
 * Kinds of Lernblitz content; their values start at 0 with Html.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.Enums;

public enum LernblitzTyp
{
    Html,
    MP4,
    Vertikal
}
