/*
 * Bundles one view's data into a single object: attest list, webtest data with two display flags,
 * upload save URL and uploads. It also carries async callbacks that the view calls for attest
 * download and add, single and multi uploads, results, starting a webtest and opening the exam
 * booking editor.
 */
using lorvirex.TalraNia.DomainLayer.Core.ViewModels;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Teilnehmer;
using lorvirex.TalraNia.DomainLayer.Core.ViewModels.Webtest;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.ViewModels.Teilnehmer;

public class TeilnehmerLeistungParameterViewModel
{
    /// <summary>
    /// The collections and TeilnehmerWebtest start as empty instances, so they can be read without
    /// null checks.
    /// </summary>
    public List<TeilnehmerAttestViewModel> TeilnehmerAtteste { get; set; } = new();
    public bool ShowWebtest { get; set; }
    public bool ShowWebtestLoesungen { get; set; }
    public TeilnehmerWebtestViewModel TeilnehmerWebtest { get; set; } = new();
    public string UploadSaveUrl { get; set; } = null!;
    public List<TeilnehmerUploadViewModel> Uploads { get; set; } = new();

    /// <summary>
    /// The callback properties have no initializer and stay null until the owner assigns them; the
    /// int-taking ones receive only an id-like number, not a model.
    /// </summary>
    public Func<int, Task> OnDownloadAttest { get; set; }
    public Func<TeilnehmerAttestViewModel, Task> OnAddAttest { get; set; }
    public Func<TeilnehmerUploadViewModel, Task> OnUploadSubmitted { get; set; }
    public Func<TeilnehmerUploadViewModel, Task> OnMultiUploadFileUploaded { get; set; }
    public Func<TeilnehmerLeistung, Task> OnMultiUploadOpened { get; set; }
    public Func<int, Task> OnMultiUploadDeleted { get; set; }
    public Func<int, Task> OnMultiUploadSubmitted { get; set; }
    public Func<int, Task> OnShowErgebnis { get; set; }
    public Func<TeilnehmerWebtestViewModel, Task> OnStartWebtest { get; set; }
    public Func<TeilnehmerLeistung, Task> OnOpenKlausurBuchenEditor { get; set; }
}
