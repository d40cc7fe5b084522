// Stand-in for Blazored.Video, written from the library's callers.
// Plain script (not a module). Include it as <script src="_content/Blazored.Video/blazored-video.js"></script>.
window.blazoredVideoStandIn = window.blazoredVideoStandIn || {};

// events: [{ name: 'timeupdate', paused, volume, currentTime, duration }, ...]
// On each event, reports the selected element properties to dotnetRef.OnVideoEvent(name, state).
blazoredVideoStandIn.register = function (dotnetRef, element, events) {
    if (!element) { return; }
    blazoredVideoStandIn.unregister(element);
    var handlers = [];
    events.forEach(function (ev) {
        var handler = function () {
            var state = {};
            if (ev.paused) { state.paused = element.paused; }
            if (ev.volume) { state.volume = element.volume; }
            if (ev.currentTime) { state.currentTime = element.currentTime; }
            if (ev.duration) { state.duration = isFinite(element.duration) ? element.duration : 0; }
            dotnetRef.invokeMethodAsync('OnVideoEvent', ev.name, state);
        };
        element.addEventListener(ev.name, handler);
        handlers.push({ name: ev.name, handler: handler });
    });
    element._blazoredVideoStandIn = handlers;
};

blazoredVideoStandIn.unregister = function (element) {
    if (!element || !element._blazoredVideoStandIn) { return; }
    element._blazoredVideoStandIn.forEach(function (h) { element.removeEventListener(h.name, h.handler); });
    element._blazoredVideoStandIn = null;
};
