namespace lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;

/// <summary>Teilnehmer-Client der A1 Web API (Basisadresse: AppSettings.A1WebApiPath).</summary>
public interface ITeilnehmerHttpClient
{
    /// <summary>Ort zu einer Postleitzahl; bei Fehler ein leerer String.</summary>
    Task<(HttpResponseMessage, string)> GetOrtByPlz(string plz);
}
