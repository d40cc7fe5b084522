// Die JS-Funktionen, die die Komponenten der Bibliothek aufrufen. Der Host bindet die Datei ein:
// <script src="_content/blazorclasslibrary/blazorclasslibrary.js"></script>

// Springt in einem <video> an die angegebene Stelle (VideoItem).
window.VideoTimeChange = function (elementId, seconds) {
    const video = document.getElementById(elementId);
    if (video) video.currentTime = seconds;
};

// Lädt eine Datei aus einem .NET-Stream im Browser herunter (MaterialListe).
window.downloadFileFromStream = async function (fileName, streamRef) {
    const buffer = await streamRef.arrayBuffer();
    const url = URL.createObjectURL(new Blob([buffer]));
    const link = document.createElement('a');
    link.href = url;
    link.download = fileName ?? '';
    link.click();
    URL.revokeObjectURL(url);
};

// Hält die .NET-Referenz des OnlineEditors; meldet der eingebettete Editor (iframe) per message-Event,
// dass er fertig ist, wird CloseEditor aufgerufen.
window.GLOBAL = window.GLOBAL || {};
window.GLOBAL.DotNetReference = null;
window.GLOBAL.SetDotnetReference = function (dotnetReference) {
    window.GLOBAL.DotNetReference = dotnetReference;
};
window.addEventListener('message', function () {
    if (window.GLOBAL.DotNetReference) window.GLOBAL.DotNetReference.invokeMethodAsync('CloseEditor');
});
