/*
 * Checks LocalStorage against bUnit's mocked JS runtime. The JSON that SetItem passes to setItem
 * is captured and returned as getItem's answer, so the round trip runs through the service's own
 * serialisation. A null answer for an unknown key reads back as null, and RemoveItem passes the
 * key through.
 */
using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Services;
using Microsoft.JSInterop;
using Microsoft.Extensions.DependencyInjection;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests;

public class LocalStorageTests : BunitContext
{
    /// <summary>
    /// A class, so GetItem for a missing key can return null rather than an empty value.
    /// </summary>
    private class Eintrag { public string Name { get; set; } = ""; public int Anzahl { get; set; } }

    [Fact]
    public async Task SetItem_then_GetItem_round_trips_json_and_missing_key_gives_default()
    {
        JSInterop.SetupVoid("localStorage.setItem", _ => true).SetVoidResult();
        JSInterop.SetupVoid("localStorage.removeItem", _ => true).SetVoidResult();
        var storage = new LocalStorage(Services.GetRequiredService<IJSRuntime>());

        await storage.SetItem("filter", new Eintrag { Name = "Modul", Anzahl = 3 });
        // Arguments[0] is the key, Arguments[1] the serialised value.
        var json = (string)JSInterop.Invocations["localStorage.setItem"].Single().Arguments[1]!;
        JSInterop.Setup<string>("localStorage.getItem", "filter").SetResult(json);
        JSInterop.Setup<string>("localStorage.getItem", "fehlt").SetResult(null!);

        var gelesen = await storage.GetItem<Eintrag>("filter");
        Assert.Equal(("Modul", 3), (gelesen.Name, gelesen.Anzahl));
        Assert.Null(await storage.GetItem<Eintrag>("fehlt"));

        await storage.RemoveItem("filter");
        Assert.Equal("filter", JSInterop.Invocations["localStorage.removeItem"].Single().Arguments[0]);
    }
}
