namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Enums;

/// <summary>
/// Vorlage für den Inhalt eines Reiters im Teilnehmer-Modul (<c>ContentTemplateItem.Id</c>).
/// </summary>
public enum CampusMenuTemplate
{
    ModulAbmeldung = 0,
    ModulLehreinheiten = 1,
    ModulPodcasts = 2,
    ModulOnlinevorlesungen = 3,
    ModulWebbasedTraining = 4,
    ModulWebcast = 5,
    ModulTerminErgebnisse = 6,
    ModulUntarlagenSonstige = 7,
    ModulLeistungen = 8,
    ModulDozenten = 9,
    SeminarEinheit = 14
}
