using System.Net.Http.Json;

namespace lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;

/// <summary>
/// Typisierter Teilnehmer-Client der A1 Web API.
/// Die Basisadresse setzt der Host (AppSettings.A1WebApiPath).
/// </summary>
public class TeilnehmerHttpClient : ITeilnehmerHttpClient
{
    private readonly HttpClient httpClient;

    public TeilnehmerHttpClient(HttpClient httpClient)
    {
        this.httpClient = httpClient;
    }

    /// <summary>GET api/orte/{plz}: der Ortsname als JSON-String; 404, wenn die Postleitzahl unbekannt ist.</summary>
    public async Task<(HttpResponseMessage, string)> GetOrtByPlz(string plz)
    {
        var response = await httpClient.GetAsync($"api/orte/{Uri.EscapeDataString(plz)}");
        var ort = string.Empty;
        if (response.IsSuccessStatusCode)
        {
            ort = await response.Content.ReadFromJsonAsync<string>() ?? string.Empty;
        }
        return (response, ort);
    }
}
