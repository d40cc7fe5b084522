/*
 * Numeric document type code for MP3 audio, set to 17.
 */
namespace lorvirex.TalraNia.DomainLayer.Core.Constants;

public static class DokumentenTyp
{
    public const int MP3 = 17;
}
