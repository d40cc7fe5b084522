// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Telerik.Blazor.Components;

/// <summary>
/// File upload through Blazor's <see cref="InputFile"/>. Each picked file is checked against
/// <see cref="AllowedExtensions"/> and <see cref="MaxFileSize"/>; a valid one raises <see cref="OnUpload"/>
/// (handlers fill <see cref="UploadEventArgs.RequestData"/>) and is then POSTed as multipart/form-data to
/// <see cref="SaveUrl"/> by the browser, through the JS function
/// <c>telerikStandIn.upload(inputElement, url, field, data, index)</c>, which resolves with the response body.
/// Success raises <see cref="OnSuccess"/> (Operation = Upload). Removing an uploaded file raises
/// <see cref="OnRemove"/> and, with <see cref="RemoveUrl"/>, POSTs its name through
/// <c>telerikStandIn.uploadRemove(url, field, fileName, data)</c> and raises <see cref="OnSuccess"/> (Operation = Remove).
/// </summary>
public class TelerikUpload : ComponentBase
{
    private const string UploadFunction = "telerikStandIn.upload";
    private const string RemoveFunction = "telerikStandIn.uploadRemove";
    /// <summary>
    /// The remove field is fixed at "files" in this stub, while the library exposes RemoveField as
    /// a parameter with that default.
    /// </summary>
    private const string RemoveField = "files";

    private readonly List<FileEntry> _files = new();
    private InputFile? _input;
    private int _selection;

    [Inject] private IJSRuntime JS { get; set; } = default!;

    [Parameter] public string? SaveUrl { get; set; }
    [Parameter] public string? RemoveUrl { get; set; }
    [Parameter] public string? SaveField { get; set; }
    /// <summary>
    /// DropZoneId is never read in this stub, so files dropped on a separate TelerikDropZone are
    /// not picked up, as they would be in the library.
    /// </summary>
    [Parameter] public string? DropZoneId { get; set; }
    [Parameter] public bool AutoUpload { get; set; } = true;
    [Parameter] public bool Multiple { get; set; } = true;
    [Parameter] public long? MaxFileSize { get; set; }
    [Parameter] public List<string>? AllowedExtensions { get; set; }
    [Parameter] public EventCallback<UploadSuccessEventArgs> OnSuccess { get; set; }
    [Parameter] public EventCallback<UploadEventArgs> OnUpload { get; set; }
    [Parameter] public EventCallback<UploadEventArgs> OnRemove { get; set; }

    private enum FileStatus { Selected, Invalid, Uploading, Uploaded, Failed }

    private sealed class FileEntry
    {
        public required string Name { get; init; }
        public long Size { get; init; }
        public int Index { get; init; }
        public int Selection { get; init; }
        public FileStatus Status { get; set; }
        public string? Message { get; set; }
    }

    private IEnumerable<string> NormalizedExtensions =>
        (AllowedExtensions ?? new List<string>())
            .Where(e => !string.IsNullOrWhiteSpace(e))
            .Select(e => e.Trim().StartsWith('.') ? e.Trim().ToLowerInvariant() : "." + e.Trim().ToLowerInvariant());

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "k-upload");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "k-dropzone");

        var attributes = new Dictionary<string, object>
        {
            ["class"] = "k-upload-button-input",
            ["title"] = Multiple ? "Dateien auswählen" : "Datei auswählen",
        };
        if (Multiple)
        {
            attributes["multiple"] = true;
        }
        var extensions = NormalizedExtensions.ToList();
        if (extensions.Count > 0)
        {
            attributes["accept"] = string.Join(",", extensions);
        }
        builder.OpenComponent<InputFile>(4);
        builder.AddComponentParameter(5, nameof(InputFile.OnChange), EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnFilesSelectedAsync));
        builder.AddComponentParameter(6, nameof(InputFile.AdditionalAttributes), attributes);
        builder.AddComponentReferenceCapture(7, r => _input = (InputFile)r);
        builder.CloseComponent();

        if (!AutoUpload && _files.Any(f => f.Status == FileStatus.Selected && f.Selection == _selection))
        {
            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "type", "button");
            builder.AddAttribute(10, "class", "k-button k-button-solid k-button-solid-primary k-upload-selected");
            builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadSelectedAsync));
            builder.AddContent(12, "Hochladen");
            builder.CloseElement();
        }
        builder.CloseElement();

        if (_files.Count > 0)
        {
            builder.OpenElement(13, "ul");
            builder.AddAttribute(14, "class", "k-upload-files k-reset");
            foreach (var file in _files.ToList())
            {
                builder.OpenElement(15, "li");
                builder.SetKey(file);
                builder.AddAttribute(16, "class", "k-file " + file.Status switch
                {
                    FileStatus.Uploaded => "k-file-success",
                    FileStatus.Invalid or FileStatus.Failed => "k-file-error k-file-invalid",
                    FileStatus.Uploading => "k-file-progress",
                    _ => "k-file-selected",
                });

                builder.OpenElement(17, "span");
                builder.AddAttribute(18, "class", "k-file-name");
                builder.AddAttribute(19, "title", file.Name);
                builder.AddContent(20, file.Name);
                builder.CloseElement();

                // The status and error texts are fixed German strings here, while the library
                // takes them from its localization, which is English by default.
                var message = file.Message ?? file.Status switch
                {
                    FileStatus.Uploaded => "Hochgeladen",
                    FileStatus.Uploading => "Wird hochgeladen …",
                    FileStatus.Selected => "Ausgewählt",
                    _ => null,
                };
                if (message is not null)
                {
                    builder.OpenElement(21, "span");
                    builder.AddAttribute(22, "class", file.Status is FileStatus.Invalid or FileStatus.Failed
                        ? "k-file-validation-message k-text-error"
                        : "k-file-info");
                    builder.AddContent(23, " " + message + " ");
                    builder.CloseElement();
                }

                if (file.Status != FileStatus.Uploading)
                {
                    builder.OpenElement(24, "button");
                    builder.AddAttribute(25, "type", "button");
                    builder.AddAttribute(26, "class", "k-button k-button-flat k-icon-button k-upload-action k-file-remove");
                    builder.AddAttribute(27, "title", "Entfernen");
                    builder.AddAttribute(28, "aria-label", "Entfernen");
                    builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveAsync(file)));
                    builder.AddContent(30, "×");
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private async Task OnFilesSelectedAsync(InputFileChangeEventArgs e)
    {
        _selection++;
        if (Multiple)
        {
            // files of an earlier selection that were not sent can no longer be read from the input
            _files.RemoveAll(f => f.Status != FileStatus.Uploaded);
        }
        else
        {
            _files.Clear();
        }

        var picked = e.FileCount == 0 ? Array.Empty<IBrowserFile>() : e.GetMultipleFiles(Math.Max(e.FileCount, 1));
        if (!Multiple && picked.Count > 1)
        {
            picked = picked.Take(1).ToList();
        }

        var extensions = NormalizedExtensions.ToList();
        var index = 0;
        var added = new List<FileEntry>();
        foreach (var browserFile in picked)
        {
            var entry = new FileEntry
            {
                Name = browserFile.Name,
                Size = browserFile.Size,
                Index = index++,
                Selection = _selection,
                Status = FileStatus.Selected,
            };
            var extension = Path.GetExtension(browserFile.Name).ToLowerInvariant();
            if (extensions.Count > 0 && !extensions.Contains(extension))
            {
                entry.Status = FileStatus.Invalid;
                entry.Message = "Dateityp nicht erlaubt.";
            }
            else if (MaxFileSize.HasValue && browserFile.Size > MaxFileSize.Value)
            {
                entry.Status = FileStatus.Invalid;
                entry.Message = "Datei zu groß.";
            }
            _files.Add(entry);
            added.Add(entry);
        }

        if (AutoUpload)
        {
            foreach (var entry in added.Where(f => f.Status == FileStatus.Selected))
            {
                await UploadAsync(entry);
            }
        }
    }

    private async Task UploadSelectedAsync()
    {
        foreach (var entry in _files.Where(f => f.Status == FileStatus.Selected && f.Selection == _selection).ToList())
        {
            await UploadAsync(entry);
        }
    }

    private async Task UploadAsync(FileEntry entry)
    {
        if (string.IsNullOrEmpty(SaveUrl))
        {
            // nowhere to send it: the file stays selected
            return;
        }

        entry.Status = FileStatus.Uploading;
        entry.Message = null;
        StateHasChanged();

        var args = new UploadEventArgs();
        await OnUpload.InvokeAsync(args);

        string? response;
        try
        {
            response = await JS.InvokeAsync<string?>(UploadFunction,
                _input?.Element, SaveUrl, string.IsNullOrEmpty(SaveField) ? "files" : SaveField, args.RequestData, entry.Index);
        }
        catch (Exception ex) when (ex is not OutOfMemoryException)
        {
            // A failed upload only marks the entry and shows the message here, while the library
            // also raises its OnError event, which this stub does not offer.
            entry.Status = FileStatus.Failed;
            entry.Message = "Hochladen fehlgeschlagen." + (ex is JSException js && !string.IsNullOrWhiteSpace(js.Message) ? " " + FirstLine(js.Message) : string.Empty);
            return;
        }

        entry.Status = FileStatus.Uploaded;
        await OnSuccess.InvokeAsync(new UploadSuccessEventArgs
        {
            Operation = UploadOperationType.Upload,
            Files = new List<UploadFileInfo> { new() { Name = entry.Name } },
            Request = new UploadHttpRequest { ResponseText = response ?? string.Empty },
        });
    }

    private async Task RemoveAsync(FileEntry entry)
    {
        if (entry.Status != FileStatus.Uploaded)
        {
            // never sent: just drop it from the list
            _files.Remove(entry);
            return;
        }

        var args = new UploadEventArgs();
        await OnRemove.InvokeAsync(args);

        if (string.IsNullOrEmpty(RemoveUrl))
        {
            _files.Remove(entry);
            return;
        }

        string? response;
        try
        {
            response = await JS.InvokeAsync<string?>(RemoveFunction, RemoveUrl, RemoveField, entry.Name, args.RequestData);
        }
        catch (Exception ex) when (ex is not OutOfMemoryException)
        {
            // A failed remove only sets the message, and the entry stays in the list as uploaded,
            // while the library raises OnError here as well.
            entry.Message = "Entfernen fehlgeschlagen." + (ex is JSException js && !string.IsNullOrWhiteSpace(js.Message) ? " " + FirstLine(js.Message) : string.Empty);
            return;
        }

        _files.Remove(entry);
        await OnSuccess.InvokeAsync(new UploadSuccessEventArgs
        {
            Operation = UploadOperationType.Remove,
            Files = new List<UploadFileInfo> { new() { Name = entry.Name } },
            Request = new UploadHttpRequest { ResponseText = response ?? string.Empty },
        });
    }

    private static string FirstLine(string text)
    {
        var newline = text.IndexOf('\n');
        return newline < 0 ? text : text[..newline];
    }
}
