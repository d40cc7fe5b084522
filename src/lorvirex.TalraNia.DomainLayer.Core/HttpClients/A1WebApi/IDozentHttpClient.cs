using lorvirex.TalraNia.DomainLayer.Core.ViewModels;

namespace lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;

/// <summary>Dozenten-Client der A1 Web API (Basisadresse: AppSettings.A1WebApiPath).</summary>
public interface IDozentHttpClient
{
    /// <summary>Profil des angemeldeten Dozenten.</summary>
    Task<(HttpResponseMessage result, DozentenViewModel? profil)> GetDozentProfilAsync();
}
