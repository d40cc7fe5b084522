/*
 * Configures and starts the example host for the library's Blazor components. It enables
 * interactive server rendering and binds the AppSettings section. It then registers the services
 * the components inject and the typed HTTP clients of the domain layer. Finally it builds the app,
 * adds antiforgery, static assets and the root App component, and runs it. Every registration has
 * to come before Build, because the service collection cannot be changed after that.
 */
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1AktionenWebApi;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1DMSWebApi;
using lorvirex.TalraNia.DomainLayer.Core.HttpClients.A1WebApi;
using lorvirex.TalraNia.DomainLayer.Core.Services;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Resources;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Services;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels;
using OnlineCampus.Example;
using OnlineCampus.Example.Components;
using Telerik.Blazor.Services;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets(); // Skripte des Frameworks, der Bibliothek und der Stand-ins auch ohne Publish und außerhalb von Development

builder.Services.AddRazorComponents()
    .AddInteractiveServerComponents();

// Was die Komponenten der Bibliothek injizieren
var appSettings = builder.Configuration.GetRequiredSection("AppSettings");
// GetRequiredSection throws if the section is absent, and the ! takes Get's result as non-null.
// The bound object is read here only for the base addresses that the client lambdas below capture.
var settings = appSettings.Get<AppSettings>()!;
builder.Services.Configure<AppSettings>(appSettings);
builder.Services.AddSingleton<FontAwesomeIconClasses>();
builder.Services.AddScoped<NavigationService>();
builder.Services.AddScoped<TelerikService>();
builder.Services.AddScoped<LocalStorage>();
builder.Services.AddSingleton<ITelerikStringLocalizer, GlobalLocalizer>();
builder.Services.AddScoped<IDocumentService, WebDocumentService>();

// HTTP-Clients des Domain-Layers, Basisadressen aus den AppSettings
builder.Services.AddHttpClient<TexteHttpClient>(c => c.BaseAddress = new Uri(settings.A1WebApiPath));
// TeilnehmerHttpClient is registered both under its own type and under ITeilnehmerHttpClient, so a
// component can inject either.
builder.Services.AddHttpClient<TeilnehmerHttpClient>(c => c.BaseAddress = new Uri(settings.A1WebApiPath));
builder.Services.AddHttpClient<ITeilnehmerHttpClient, TeilnehmerHttpClient>(c => c.BaseAddress = new Uri(settings.A1WebApiPath));
builder.Services.AddHttpClient<IDozentHttpClient, DozentHttpClient>(c => c.BaseAddress = new Uri(settings.A1WebApiPath));
// This is the only client whose base address is AktionenApiPath; the A1 clients share
// A1WebApiPath.
builder.Services.AddHttpClient<IAktionenHttpClient, AktionenHttpClient>(c => c.BaseAddress = new Uri(settings.AktionenApiPath));
builder.Services.AddHttpClient<DMSHttpClient>(c => c.BaseAddress = new Uri(settings.DMSWebApiPath));

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode();

app.Run();
