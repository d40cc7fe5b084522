// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
namespace Telerik.Blazor.Components;

/// <summary>Raised before a file is sent (OnUpload) or removed (OnRemove); handlers add form fields to <see cref="RequestData"/>.</summary>
public class UploadEventArgs
{
    public Dictionary<string, object> RequestData { get; set; } = new();
}

/// <summary>Raised when the server accepted an upload or a removal.</summary>
public class UploadSuccessEventArgs
{
    public UploadOperationType Operation { get; set; }
    public List<UploadFileInfo> Files { get; set; } = new();
    public UploadHttpRequest Request { get; set; } = new();
}

/// <summary>A file as the client knows it.</summary>
public class UploadFileInfo
{
    public string Name { get; set; } = string.Empty;
}

/// <summary>The server's answer.</summary>
public class UploadHttpRequest
{
    public string ResponseText { get; set; } = string.Empty;
}
