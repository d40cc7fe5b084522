using Bunit;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Dokumente;
using lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Helpers;
using Microsoft.JSInterop;

namespace lorvirex.TalraNia.OnlineCampus.BlazorClassLibrary.Tests.Dokumente;

public class OnlineEditorTests : CampusTestContext
{
    /// <summary>
    /// Upper bound for WaitForAssertion. The callback can arrive after CloseEditor has returned.
    /// </summary>
    private static readonly TimeSpan Warten = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task Shows_the_editor_url_and_raises_OnDokumentEingereicht_when_the_editor_is_done()
    {
        const string url = "https://editor.example/doc/4711";
        // The counter proves exactly one raise. The flag records whether the handler ran on the
        // renderer's dispatcher.
        var eingereicht = 0;
        var aufDemDispatcher = false;
        var cut = Render<OnlineEditor>(p => p
            .Add(x => x.OnlineEditorUrl, url)
            .Add(x => x.OnDokumentEingereicht, () => { aufDemDispatcher = Renderer.Dispatcher.CheckAccess(); eingereicht++; }));

        Assert.Equal(url, cut.Find("iframe").GetAttribute("src"));
        // Rendering alone must not raise OnDokumentEingereicht.
        Assert.Equal(0, eingereicht);

        // the page script keeps the reference and, on the editor's message, calls CloseEditor on it
        var reference = (DotNetObjectReference<OnlineEditor>)JSInterop.Invocations["GLOBAL.SetDotnetReference"].Single().Arguments[0]!;
        await cut.InvokeAsync(() => reference.Value.CloseEditor());

        // Waited for rather than asserted at once, because the event may be raised after an await
        // inside CloseEditor.
        cut.WaitForAssertion(() => Assert.Equal(1, eingereicht), Warten);
        // the host re-renders after its handler, which it may only do on the renderer's dispatcher
        Assert.True(aufDemDispatcher);
    }
}
