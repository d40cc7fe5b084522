using System.Globalization;
using Bunit;
using lorvirex.TalraNia.DomainLayer.Core.Constants;
using lorvirex.TalraNia.DomainLayer.Core.Services;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Resources;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.Blazor.Services;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;

/// <summary>
/// Renders the library's components as a host would: the services it registers, a cascaded DialogFactory,
/// German culture, and loose JS interop (the browser's answers are set up per test where a job needs them).
/// </summary>
public abstract class CampusTestContext : BunitContext
{
    /// <summary>
    /// One instance per test. Tests set Answer before rendering and read Texts afterwards.
    /// </summary>
    protected TestDialogFactory Dialogs { get; } = new();
    protected TestDocumentService Documents { get; } = new();

    protected CampusTestContext()
    {
        // Both cultures are set, so formatting and localized texts follow German. Tests compare
        // German dates such as 01.10.2004.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        // In loose mode, JS calls without a setup return default values instead of failing, and
        // they are still recorded in Invocations.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddSingleton(new FontAwesomeIconClasses());
        // Registered as an instance so tests can read OpenedUris.
        Services.AddSingleton<IDocumentService>(Documents);
        Services.AddSingleton<NavigationService>();
        Services.AddSingleton<LocalStorage>();
        Services.AddSingleton<ITelerikStringLocalizer, GlobalLocalizer>();
        // Given as a cascading value, the way components receive the DialogFactory. Every dialog
        // then ends up in Dialogs.
        Services.AddCascadingValue<DialogFactory>(_ => Dialogs);
    }

    /// <summary>Switches every TelerikMediaQuery of the component to the given match, as the browser would on a small screen.</summary>
    protected static void SetMediaQueries<T>(IRenderedComponent<T> cut, bool matches) where T : class, IComponent
    {
        // The queries are collected before the loop. Changing a match may dispose some of them on
        // the way.
        foreach (var query in cut.FindComponents<TelerikMediaQuery>())
        {
            // a switch may remove parts of the page together with their own queries
            if (!query.IsDisposed)
            {
                // Runs on the renderer's dispatcher and blocks until done, so the re-render has
                // finished when the call returns.
                cut.InvokeAsync(() => query.Instance.OnMediaChange(matches)).GetAwaiter().GetResult();
            }
        }
    }
}

/// <summary>Answers confirmations with <see cref="Answer"/> and records every dialog text.</summary>
public class TestDialogFactory : DialogFactory
{
    /// <summary>
    /// Defaults to true, so confirmations are accepted unless a test sets otherwise.
    /// </summary>
    public bool Answer { get; set; } = true;
    /// <summary>
    /// Alert and confirmation texts in call order.
    /// </summary>
    public List<string> Texts { get; } = new();

    public override Task AlertAsync(string text, string title)
    {
        Texts.Add(text);
        return Task.CompletedTask;
    }

    public override Task<bool> ConfirmAsync(string text, string title, string okText = "OK", string cancelText = "Abbrechen")
    {
        Texts.Add(text);
        return Task.FromResult(Answer);
    }
}

/// <summary>The web host's document service: plain links and the in-page viewer, nothing on the device.</summary>
public class TestDocumentService : IDocumentService
{
    /// <summary>
    /// Subscriptions are ignored, so these events are never raised.
    /// </summary>
    public event EventHandler<MaterialDownloadedEventArgs>? MaterialDownloaded { add { } remove { } }
    public event EventHandler<VideoProgressChangedEventArgs>? VideoProgressChanged { add { } remove { } }
    public List<Uri> OpenedUris { get; } = new();

    /// <summary>
    /// Always reports the web environment.
    /// </summary>
    public bool IsWebEnvironment() => true;
    public Task<List<string>> GetDownloads() => Task.FromResult(new List<string>());
    public Task LoadDownloadsView() => Task.CompletedTask;
    public Task<bool> LoadStudiumLhModulDokExtern(DomainLayer.Core.ViewModels.StudiumLhModulViewModel dokument) => Task.FromResult(false);
    public Task LoadDokumentExtern(DomainLayer.Core.ViewModels.DokumenteViewModel dokument, bool isModulDokument = true) => Task.CompletedTask;
    public Task LoadSkriptExtern(DomainLayer.Core.ViewModels.Veranstaltung.SeminarSkripteViewModel skript) => Task.CompletedTask;
    public Task OpenUri(Uri uri, bool inAppBrowser)
    {
        OpenedUris.Add(uri);
        return Task.CompletedTask;
    }
    public Task<bool> ShowVideoExtern(DomainLayer.Core.ViewModels.ModulDokumenteViewModel dokument, bool nurTon) => Task.FromResult(false);
    public Task DownloadVideoExtern(DomainLayer.Core.ViewModels.ModulDokumenteViewModel dokument) => Task.CompletedTask;
}
