using System.Net.Http.Json;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Texte;

namespace lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;

/// <summary>
/// Typisierter Client für die A1-Texte der A1 Web API.
/// Die Basisadresse setzt der Host (AppSettings.A1WebApiPath).
/// </summary>
public class TexteHttpClient
{
    private readonly HttpClient httpClient;

    public TexteHttpClient(HttpClient httpClient)
    {
        this.httpClient = httpClient;
    }

    /// <summary>GET api/texte?textKey=…&amp;variantenId=…: alle Varianten eines Textschlüssels (oder die angefragte).</summary>
    public async Task<(HttpResponseMessage response, List<A1TexteViewModel>? texte)> GetA1TexteAsync(TextKeyVarianteModel request)
    {
        var url = $"api/texte?textKey={Uri.EscapeDataString(request.TextKey ?? "")}";
        if (request.VariantenId.HasValue)
        {
            url += $"&variantenId={request.VariantenId.Value}";
        }

        var response = await httpClient.GetAsync(url);
        List<A1TexteViewModel>? texte = null;
        if (response.IsSuccessStatusCode)
        {
            texte = await response.Content.ReadFromJsonAsync<List<A1TexteViewModel>>();
        }
        return (response, texte);
    }

    /// <summary>POST api/texte/keys (Body: Liste der Schlüssel): ein Text je bekanntem Schlüssel.</summary>
    public async Task<(HttpResponseMessage response, List<A1TexteViewModel>? texte)> GetTexteFromTextKeyListAsync(List<string> textKeys)
    {
        var response = await httpClient.PostAsJsonAsync("api/texte/keys", textKeys);
        List<A1TexteViewModel>? texte = null;
        if (response.IsSuccessStatusCode)
        {
            texte = await response.Content.ReadFromJsonAsync<List<A1TexteViewModel>>();
        }
        return (response, texte);
    }
}
