/*
 * Kinds of pool documents, numbered explicitly from 1 to 4.
 */
namespace lorvirex.TalraNia.Models.Core.Enums;

public enum DokumentPoolTypen
{
    Video = 1,
    Lernblitz = 2,
    Lernblitzreihen = 3,
    Skript = 4
}
