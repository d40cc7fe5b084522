using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;

namespace lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1AktionenWebApi;

/// <summary>Client der Aktionen API (Basisadresse: AppSettings.AktionenApiPath).</summary>
public interface IAktionenHttpClient
{
    /// <summary>Veröffentlichte Aktionstermine des Online-Campus für einen Fachbereich.</summary>
    Task<(HttpResponseMessage, List<AktionTerminViewModel>)> GetAktionenOnlineCampusAsync(int fachbereichId);

    /// <summary>Die vollständige Beschreibung einer Aktion.</summary>
    Task<(HttpResponseMessage, AktionViewModel?)> GetAktionenAsync(int aktionId);

    /// <summary>Sendet eine Anmeldung zu einer Aktion.</summary>
    Task<HttpResponseMessage> WriteInfoTagAsync(InfoTagViewModel infoTag);
}
