/*
 * Collects configurable periods (in days or months) and feature switches for registration,
 * cancellation, downloads and evaluation. Buchen uses MinFristTageAnmeldungSeminar as the
 * registration deadline when the seminar unit supplies none. The deadline it uses is copied into
 * TeilnehmerEvent.AnmeldeFristInTagenVorher.
 */
namespace lorvirex.TalraNia.Models.Core.Settings;

public class A1SettingsCollection
{
    public int AnzahlTageDownloadVorVersandDatum { get; set; }
    public bool UseStudienheftEvaluierung { get; set; }
    public int MinFristAnmeldungPruefung { get; set; }
    public int MinFristTageAbmeldungKlausur { get; set; }
    public int MinFristTageAbmeldungWebinar { get; set; }
    public int MinFristTageAbmeldungOnlineSeminar { get; set; }
    public int MinFristTageAbmeldungSeminar { get; set; }
    public int MinFristTageAnmeldungSeminar { get; set; }
    public int MaxFristMonateAnmeldungSeminar { get; set; }
    public bool UseLzKlausurAbsage { get; set; }
    public int ChangelogPlattformId { get; set; }
    public bool UseAnmeldungNurUnterlagen { get; set; }
    public int KarenzTageSeminarteilnahme { get; set; }
}
