/*
 * Implements the document service for the browser. IsWebEnvironment reports true, and every other
 * member does nothing: each returns a completed task, an empty download list or false.
 */
using lorvirex.TalraNia.DomainLayer.Core.Services;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;

namespace OnlineCampus.Example;

/// <summary>
/// Der Dokumenten-Service des Browsers: Links und der Viewer der Seite; die Wege der nativen App gibt es hier nicht.
/// </summary>
public class WebDocumentService : IDocumentService
{
    /// <summary>
    /// The empty accessors drop every subscription, so handlers attached to these events are never
    /// called.
    /// </summary>
    public event EventHandler<MaterialDownloadedEventArgs>? MaterialDownloaded { add { } remove { } }
    public event EventHandler<VideoProgressChangedEventArgs>? VideoProgressChanged { add { } remove { } }

    /// <summary>
    /// This is the only member here that gives a non-default answer.
    /// </summary>
    public bool IsWebEnvironment() => true;
    public Task<List<string>> GetDownloads() => Task.FromResult(new List<string>());
    public Task LoadDownloadsView() => Task.CompletedTask;
    public Task<bool> LoadStudiumLhModulDokExtern(StudiumLhModulViewModel dokument) => Task.FromResult(false);
    public Task LoadDokumentExtern(DokumenteViewModel dokument, bool isModulDokument = true) => Task.CompletedTask;
    public Task LoadSkriptExtern(SeminarSkripteViewModel skript) => Task.CompletedTask;
    public Task OpenUri(Uri uri, bool inAppBrowser) => Task.CompletedTask;
    public Task<bool> ShowVideoExtern(ModulDokumenteViewModel dokument, bool nurTon) => Task.FromResult(false);
    public Task DownloadVideoExtern(ModulDokumenteViewModel dokument) => Task.CompletedTask;
}
