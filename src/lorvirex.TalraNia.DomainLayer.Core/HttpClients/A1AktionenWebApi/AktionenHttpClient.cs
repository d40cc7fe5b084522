/*
 * Reads from and writes to the Aktionen API over the injected HttpClient. Two GET methods
 * deserialize a list of appointments or a single Aktion from JSON, and one POST sends an info-day
 * registration. Each read method returns the raw response together with the result, so the caller
 * can inspect the status code. The body is read only when the status indicates success.
 */
using System.Net.Http.Json;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;

namespace lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1AktionenWebApi;

/// <summary>
/// Typisierter Client der Aktionen API.
/// Die Basisadresse setzt der Host (AppSettings.AktionenApiPath).
/// </summary>
public class AktionenHttpClient : IAktionenHttpClient
{
    private readonly HttpClient httpClient;

    public AktionenHttpClient(HttpClient httpClient)
    {
        this.httpClient = httpClient;
    }

    /// <summary>GET api/aktionen/onlinecampus/{fachbereichId}; bei Fehler eine leere Liste.</summary>
    public async Task<(HttpResponseMessage, List<AktionTerminViewModel>)> GetAktionenOnlineCampusAsync(int fachbereichId)
    {
        var response = await httpClient.GetAsync($"api/aktionen/onlinecampus/{fachbereichId}");
        var termine = new List<AktionTerminViewModel>();
        if (response.IsSuccessStatusCode)
        {
            // A JSON body of literal null becomes an empty list, so callers always get a list
            // back.
            termine = await response.Content.ReadFromJsonAsync<List<AktionTerminViewModel>>() ?? new();
        }
        return (response, termine);
    }

    /// <summary>GET api/aktionen/{aktionId}; 404, wenn die Aktion unbekannt ist.</summary>
    public async Task<(HttpResponseMessage, AktionViewModel?)> GetAktionenAsync(int aktionId)
    {
        var response = await httpClient.GetAsync($"api/aktionen/{aktionId}");
        AktionViewModel? aktion = null;
        if (response.IsSuccessStatusCode)
        {
            // aktion stays null when the status is a failure or the body is JSON null.
            aktion = await response.Content.ReadFromJsonAsync<AktionViewModel>();
        }
        return (response, aktion);
    }

    /// <summary>POST api/aktionen/infotag (Body: die Anmeldung).</summary>
    public async Task<HttpResponseMessage> WriteInfoTagAsync(InfoTagViewModel infoTag)
    {
        // The status is not checked here; the response goes back unread for the caller to
        // evaluate.
        return await httpClient.PostAsJsonAsync("api/aktionen/infotag", infoTag);
    }
}
