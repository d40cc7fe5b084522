namespace lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1DMSWebApi;

/// <summary>
/// Typisierter Client der DMS Web API (Dokumentenverwaltung).
/// Die Basisadresse setzt der Host (AppSettings.DMSWebApiPath). Die Bibliothek ruft noch keine Methode auf.
/// </summary>
public class DMSHttpClient
{
    private readonly HttpClient httpClient;

    public DMSHttpClient(HttpClient httpClient)
    {
        this.httpClient = httpClient;
    }
}
