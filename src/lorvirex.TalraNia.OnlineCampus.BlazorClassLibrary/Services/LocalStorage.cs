/*
 * Reads and writes values in the browser's localStorage through JavaScript interop, storing each
 * value as a JSON string under its key.
 */
using Microsoft.JSInterop;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Services;

public class LocalStorage
{
    protected IJSRuntime JSRuntimeInstance { get; set; }

    public LocalStorage(IJSRuntime jsRuntime)
    {
        JSRuntimeInstance = jsRuntime;
    }

    /// <summary>
    /// Serializes with reference preservation, so shared or cyclic object graphs are written with
    /// $id/$ref markers instead of failing; GetItem must read them back with the same setting.
    /// </summary>
    public ValueTask SetItem(string key, object data)
        => JSRuntimeInstance.InvokeVoidAsync("localStorage.setItem", key,
            JsonSerializer.Serialize(data, new JsonSerializerOptions { ReferenceHandler = ReferenceHandler.Preserve }));

    public async Task<T> GetItem<T>(string key)
    {
        var data = await JSRuntimeInstance.InvokeAsync<string>("localStorage.getItem", key);
        // localStorage.getItem returns null for a missing key, so absent or empty entries yield
        // default(T) instead of a deserialization error.
        return string.IsNullOrEmpty(data)
            ? default(T)
            : JsonSerializer.Deserialize<T>(data,
                new JsonSerializerOptions { ReferenceHandler = ReferenceHandler.Preserve });
    }

    public ValueTask RemoveItem(string key)
        => JSRuntimeInstance.InvokeVoidAsync("localStorage.removeItem", key);
}
