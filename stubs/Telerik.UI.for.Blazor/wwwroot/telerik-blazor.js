// Stand-in for Telerik UI for Blazor, written from the library's callers.
// Plain script (not a module). Include it as <script src="_content/Telerik.UI.for.Blazor/telerik-blazor.js"></script>.
// Every component calls only the functions on window.telerikStandIn, from OnAfterRenderAsync.
window.telerikStandIn = window.telerikStandIn || {};

// ---- layout ----

// MediaQuery: reports matchMedia(query).matches now and on every change. Returns an id for unmatchMedia.
telerikStandIn._mediaListeners = telerikStandIn._mediaListeners || {};
telerikStandIn._nextId = telerikStandIn._nextId || 1;
telerikStandIn.matchMedia = function (dotnetRef, query) {
    var id = telerikStandIn._nextId++;
    var mql = window.matchMedia(query);
    var handler = function (e) { dotnetRef.invokeMethodAsync('OnMediaChange', e.matches); };
    mql.addEventListener('change', handler);
    telerikStandIn._mediaListeners[id] = { mql: mql, handler: handler };
    dotnetRef.invokeMethodAsync('OnMediaChange', mql.matches);
    return id;
};
telerikStandIn.unmatchMedia = function (id) {
    var l = telerikStandIn._mediaListeners[id];
    if (l) { l.mql.removeEventListener('change', l.handler); delete telerikStandIn._mediaListeners[id]; }
};

// Popover: places the element below the element matched by anchorSelector (relative to its offset parent).
telerikStandIn.positionPopover = function (element, anchorSelector, offset) {
    var anchor = anchorSelector ? document.querySelector(anchorSelector) : null;
    if (!element || !anchor) { return; }
    element.style.position = 'absolute';
    var parent = element.offsetParent || document.body;
    var p = parent.getBoundingClientRect();
    var r = anchor.getBoundingClientRect();
    element.style.left = (r.left - p.left + parent.scrollLeft) + 'px';
    element.style.top = (r.bottom - p.top + parent.scrollTop + (offset || 0)) + 'px';
};

// Click outside: calls dotnetRef.OnOutsideClick() when a click lands outside element
// (and outside the element matched by anchorSelector). Returns an id for removeOutsideClick.
telerikStandIn._outsideListeners = telerikStandIn._outsideListeners || {};
telerikStandIn.addOutsideClick = function (dotnetRef, element, anchorSelector) {
    var id = telerikStandIn._nextId++;
    var handler = function (e) {
        if (element && element.contains(e.target)) { return; }
        var anchor = anchorSelector ? document.querySelector(anchorSelector) : null;
        if (anchor && anchor.contains(e.target)) { return; }
        dotnetRef.invokeMethodAsync('OnOutsideClick');
    };
    document.addEventListener('mousedown', handler, true);
    telerikStandIn._outsideListeners[id] = handler;
    return id;
};
telerikStandIn.removeOutsideClick = function (id) {
    var h = telerikStandIn._outsideListeners[id];
    if (h) { document.removeEventListener('mousedown', h, true); delete telerikStandIn._outsideListeners[id]; }
};

telerikStandIn._toBytes = function (content) {
    if (typeof content !== 'string') { return content; }
    var bin = atob(content);
    var bytes = new Uint8Array(bin.length);
    for (var i = 0; i < bin.length; i++) { bytes[i] = bin.charCodeAt(i); }
    return bytes;
};

// Download: saves content (a byte[] from .NET, i.e. a Uint8Array, or a base64 string) under fileName.
telerikStandIn.downloadFile = function (fileName, contentType, content) {
    var bytes = telerikStandIn._toBytes(content);
    var url = URL.createObjectURL(new Blob([bytes], { type: contentType || 'application/octet-stream' }));
    var a = document.createElement('a');
    a.href = url;
    a.download = fileName || 'download';
    document.body.appendChild(a);
    a.click();
    a.remove();
    setTimeout(function () { URL.revokeObjectURL(url); }, 1000);
};

// PdfViewer: shows content (byte[] / Uint8Array or base64) in the given <iframe>; null empties it.
telerikStandIn.showPdf = function (iframe, content) {
    if (!iframe) { return; }
    if (iframe._standInUrl) { URL.revokeObjectURL(iframe._standInUrl); iframe._standInUrl = null; }
    if (!content) { iframe.removeAttribute('src'); return; }
    var url = URL.createObjectURL(new Blob([telerikStandIn._toBytes(content)], { type: 'application/pdf' }));
    iframe._standInUrl = url;
    iframe.src = url;
};

// ---- upload ----

// Upload: POSTs inputElement.files[index] as multipart/form-data to url, the file in the field `field`
// and every entry of `data` (RequestData; null values are left out) as an extra field. fetch sends the
// browser's cookies (same origin). Resolves with the response body; rejects when the status is not 2xx.
telerikStandIn.upload = async function (inputElement, url, field, data, index) {
    var file = inputElement && inputElement.files ? inputElement.files[index || 0] : null;
    if (!file) { throw new Error('No file selected.'); }
    var form = new FormData();
    form.append(field || 'files', file, file.name);
    if (data) {
        Object.keys(data).forEach(function (key) {
            var value = data[key];
            if (value !== null && value !== undefined) { form.append(key, String(value)); }
        });
    }
    var response = await fetch(url, { method: 'POST', body: form });
    var text = await response.text();
    if (!response.ok) { throw new Error('HTTP ' + response.status + (text ? ': ' + text : '')); }
    return text;
};

// Upload remove: POSTs the file name as multipart/form-data to url in the field `field` (plus `data`).
// Resolves with the response body; rejects when the status is not 2xx.
telerikStandIn.uploadRemove = async function (url, field, fileName, data) {
    var form = new FormData();
    form.append(field || 'files', fileName);
    if (data) {
        Object.keys(data).forEach(function (key) {
            var value = data[key];
            if (value !== null && value !== undefined) { form.append(key, String(value)); }
        });
    }
    var response = await fetch(url, { method: 'POST', body: form });
    var text = await response.text();
    if (!response.ok) { throw new Error('HTTP ' + response.status + (text ? ': ' + text : '')); }
    return text;
};
