/*
 * Forms of learning objectives. The members take implicit values 0 to 16 in declaration order, so
 * inserting a member shifts every later value.
 */
namespace lorvirex.TalraNia.Models.Core.Enums;

public enum Lernzielform
{
    Abschlußarbeit,
    Klausur,
    Ausbildungsnachweis,
    Einsendearbeit,
    Fallstudie,
    Hausarbeit,
    Lehrprobe,
    Lernplattform,
    MuendlichePruefung,
    Praesentation,
    Praxisphase,
    Projektarbeit,
    Uebungsklausur,
    UnterrichtsentwurfUTE,
    WebPruefung,
    WebTest,
    Zertifikat
}
