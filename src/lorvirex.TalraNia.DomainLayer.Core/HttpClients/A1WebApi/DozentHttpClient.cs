using System.Net.Http.Json;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;

namespace lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;

/// <summary>
/// Typisierter Dozenten-Client der A1 Web API.
/// Die Basisadresse (AppSettings.A1WebApiPath) und die Anmeldung setzt der Host.
/// </summary>
public class DozentHttpClient : IDozentHttpClient
{
    private readonly HttpClient httpClient;

    public DozentHttpClient(HttpClient httpClient)
    {
        this.httpClient = httpClient;
    }

    /// <summary>GET api/dozenten/profil</summary>
    public async Task<(HttpResponseMessage result, DozentenViewModel? profil)> GetDozentProfilAsync()
    {
        var result = await httpClient.GetAsync("api/dozenten/profil");
        DozentenViewModel? profil = null;
        if (result.IsSuccessStatusCode)
        {
            profil = await result.Content.ReadFromJsonAsync<DozentenViewModel>();
        }
        return (result, profil);
    }
}
