// The script the e-invoice view injects into its page (Dralalio.Properties.Resources
// .e_rech_viewer_javascript, built into the .resources by build/placeholders.cs).
// highlightTerm(term, tags, zoomIn, color, clear) first removes the marks it set before; unless
// clear is set it then marks every occurrence of term and of each text in tags in the page's
// text with the background colour given, keeps the marks in window.highlights and, with zoomIn,
// scrolls the first one into view.
window.highlights = window.highlights || [];
window.highlightTerm = function (term, tags, zoomIn, color, clear) {
    window.highlights.forEach(function (mark) {
        var parent = mark.parentNode;
        if (parent) {
            parent.replaceChild(document.createTextNode(mark.textContent), mark);
            parent.normalize();
        }
    });
    window.highlights = [];
    if (clear || !document.body) {
        return;
    }
    var words = (tags || []).concat(term ? [term] : []).filter(function (w) { return w && w.length > 0; });
    words.forEach(function (word) {
        var wanted = word.toLowerCase();
        var walker = document.createTreeWalker(document.body, NodeFilter.SHOW_TEXT, null, false);
        var nodes = [];
        while (walker.nextNode()) {
            var p = walker.currentNode.parentNode;
            if (p && !/^(SCRIPT|STYLE)$/.test(p.nodeName) && window.highlights.indexOf(p) < 0) {
                nodes.push(walker.currentNode);
            }
        }
        nodes.forEach(function (node) {
            var at = node.nodeValue.toLowerCase().indexOf(wanted);
            while (at >= 0) {
                var hit = node.splitText(at);
                node = hit.splitText(wanted.length);
                var mark = document.createElement('mark');
                mark.style.backgroundColor = color;
                hit.parentNode.replaceChild(mark, hit);
                mark.appendChild(hit);
                window.highlights.push(mark);
                at = node.nodeValue.toLowerCase().indexOf(wanted);
            }
        });
    });
    if (zoomIn && window.highlights.length > 0) {
        window.highlights[0].scrollIntoView({ block: 'center', inline: 'center' });
    }
};
