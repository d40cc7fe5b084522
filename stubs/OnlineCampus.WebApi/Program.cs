// Stand-in for the online campus backend servers (A1 Web API, Aktionen API, DMS API), which cannot be had here.
// It serves exactly the routes that the HTTP clients in lorvirex.TalraNia.DomainLayer.Core/HttpClients call,
// with data held in memory and seeded from seed.json. The DMS API has no route: the library calls none of its members.
// Start: dotnet run --project stubs/OnlineCampus.WebApi [--Port 5081]  (listens on http://127.0.0.1:<Port>, default 5080)
using System.Collections.Concurrent;
using System.Text.Json;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Aktionen;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Texte;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions
{
    Args = args,
    ContentRootPath = AppContext.BaseDirectory
});
var port = builder.Configuration.GetValue("Port", 5080);
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");

var seed = JsonSerializer.Deserialize<Seed>(
               File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")),
               new JsonSerializerOptions(JsonSerializerDefaults.Web))
           ?? throw new InvalidOperationException("seed.json ist leer.");
var anmeldungen = new ConcurrentQueue<InfoTagViewModel>();

var app = builder.Build();

// A1 Web API: Texte, Orte, Dozentenprofil

// Alle Varianten eines Schlüssels; mit variantenId nur diese Variante, sofern vorhanden. Unbekannter Schlüssel: leere Liste.
app.MapGet("/api/texte", (string textKey, int? variantenId) =>
{
    var texte = seed.Texte.Where(t => t.TextKey == textKey).ToList();
    if (variantenId.HasValue && texte.Any(t => t.Variante == variantenId))
    {
        texte = texte.Where(t => t.Variante == variantenId).ToList();
    }
    return texte;
});

// Ein Text je bekanntem Schlüssel (die Variante ohne Nummer, sonst die erste); unbekannte Schlüssel fehlen.
app.MapPost("/api/texte/keys", (List<string> textKeys) =>
    textKeys.Distinct()
        .Select(key => seed.Texte.Where(t => t.TextKey == key).OrderBy(t => t.Variante.HasValue).FirstOrDefault())
        .OfType<A1TexteViewModel>()
        .ToList());

app.MapGet("/api/orte/{plz}", (string plz) =>
    seed.Orte.TryGetValue(plz, out var ort) ? Results.Ok(ort) : Results.NotFound());

app.MapGet("/api/dozenten/profil", () => seed.DozentProfil);

// Aktionen API

app.MapGet("/api/aktionen/onlinecampus/{fachbereichId:int}", (int fachbereichId) =>
    seed.Aktionen.Where(a => a.FachbereichId == fachbereichId).Select(a => a.Termin).ToList());

app.MapGet("/api/aktionen/{aktionId:int}", (int aktionId) =>
    seed.Aktionen.FirstOrDefault(a => a.Aktion.IdAktion == aktionId) is { } eintrag
        ? Results.Ok(eintrag.Aktion)
        : Results.NotFound());

app.MapPost("/api/aktionen/infotag", (InfoTagViewModel infoTag, ILogger<Program> logger) =>
{
    if (seed.Aktionen.All(a => a.Aktion.IdAktion != infoTag.Aktion))
    {
        return Results.NotFound();
    }
    anmeldungen.Enqueue(infoTag);
    logger.LogInformation("Anmeldung {Nummer}: {Vorname} {Name} <{EMail}>, Aktion {Aktion}, Termin {Termin}",
        anmeldungen.Count, infoTag.Vorname, infoTag.Name, infoTag.EMail, infoTag.Aktion, infoTag.Termin);
    return Results.Ok();
});

app.Run();

record Seed(List<A1TexteViewModel> Texte, Dictionary<string, string> Orte, List<AktionEintrag> Aktionen, DozentenViewModel DozentProfil);

record AktionEintrag(int FachbereichId, AktionTerminViewModel Termin, AktionViewModel Aktion);
