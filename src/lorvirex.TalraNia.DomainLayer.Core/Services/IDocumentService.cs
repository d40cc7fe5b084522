/*
 * Declares how course documents, scripts, videos and links are opened, played or downloaded
 * outside the page. It also defines events for finished downloads and for video progress.
 * WebDocumentService implements it for the browser, where IsWebEnvironment returns true.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Veranstaltung;

namespace lorvirex.TalraNia.DomainLayer.Core.Services;

public interface IDocumentService
{
    event EventHandler<MaterialDownloadedEventArgs> MaterialDownloaded;
    event EventHandler<VideoProgressChangedEventArgs> VideoProgressChanged;

    bool IsWebEnvironment();
    Task<List<string>> GetDownloads();
    Task LoadDownloadsView();
    Task<bool> LoadStudiumLhModulDokExtern(StudiumLhModulViewModel dokument);
    Task LoadDokumentExtern(DokumenteViewModel dokument, bool isModulDokument = true);
    Task LoadSkriptExtern(SeminarSkripteViewModel skript);
    Task OpenUri(Uri uri, bool inAppBrowser);
    Task<bool> ShowVideoExtern(ModulDokumenteViewModel dokument, bool nurTon);
    Task DownloadVideoExtern(ModulDokumenteViewModel dokument);
}
