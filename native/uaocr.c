/* Stands in for the OCR engine of the product: the OCR functions of commonVALLERA.dll (DoTheOcr,
 * OcrExp, HLSCPP) and P2TBLib.dll (CreateUAOcr, CreateUAOcrHLS), which the tree does not hold.
 * The recognition is Debian's Tesseract (libtesseract, German data "deu"); Leptonica reads and
 * writes the images, poppler's pdftoppm turns PDF pages into images. Built as libuaocr.so;
 * dllmap.config sends P2TBLib.dll and these commonVALLERA entries here.
 *
 * Written from the callers (005 OCR.cs, 035 RuleDesigner, 047 CPage/CExportFile, 041 WebDocAccess):
 *   DoTheOcr(in, out, tmp)       OCR of an image (TIFF pages, PNG, JPEG, BMP, ...) or PDF into the
 *                                text file "out": the page text (UTF-8, the encoding C# reads with
 *                                Encoding.Default under Mono), lines ending in CR LF, then the
 *                                marker ":::::~~~~~S2D~~~~~:::::", CR LF, page width and height
 *                                (uint32) and one 16-byte record per character as CS2DSearch and
 *                                CHelpers.S2D read them: code (UTF-16), confidence (0..100), font,
 *                                size, zone (text block, from 1), second code, left, right, top,
 *                                bottom (uint16, pixels). A blank between two words gets the box of
 *                                the gap; line ends get no record; Tesseract gives no font or size
 *                                (0). The boxes are those of the first page. When the image cannot
 *                                be read no file is written (the caller then writes "**LEER**").
 *   CreateUAOcr(in, out, lang, tessdata), CreateUAOcrHLS(..., nHLS)
 *                                the same with the caller's language and data folder (the defaults
 *                                "deu" and Debian's folder when these are missing); nHLS > 0 drops
 *                                the colours first as HLSCPP does. 1 = done, 0 = failed.
 *   HLSCPP(in, out, nSep, left, top, width, height)
 *                                colour drop-out before OCR: crops to the fractions of the page
 *                                (all 0 = whole page) and writes a black-and-white image in the
 *                                format of the out extension: black where the HLS lightness
 *                                (0..240, as Windows counts it) is below nSep, white elsewhere.
 *                                1 = written, 0 = failed.
 *   OcrExp(list, out, type)      searchable export of the images in the NUL-separated list (ended
 *                                by an empty entry): 1 PDF (image with text layer), 4 HTML (hOCR),
 *                                3 RTF (the text, one page per RTF page). 2 (XLS) is not called
 *                                by the product and writes nothing.
 * Paths may carry Windows separators; they are read with '/'. */
#define _GNU_SOURCE
#include <dirent.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <unistd.h>
#include <leptonica/allheaders.h>
#include <tesseract/capi.h>

extern char **environ;

#define DEFAULT_LANG "deu"
#define S2D_MARK ":::::~~~~~S2D~~~~~:::::"
#define PDF_DPI "300"

typedef struct { char *d; size_t n, cap; } buf_t;

static void put(buf_t *b, const void *p, size_t n)
{
    if (b->n + n + 1 > b->cap) {
        size_t cap = b->cap ? b->cap : 4096;
        while (b->n + n + 1 > cap)
            cap *= 2;
        char *d = realloc(b->d, cap);
        if (!d)
            return;
        b->d = d;
        b->cap = cap;
    }
    memcpy(b->d + b->n, p, n);
    b->n += n;
    b->d[b->n] = 0;
}

static void puts_(buf_t *b, const char *s) { put(b, s, strlen(s)); }

static void put16(buf_t *b, unsigned v)
{
    unsigned char c[2] = { v & 0xff, (v >> 8) & 0xff };
    put(b, c, 2);
}

static void put32(buf_t *b, uint32_t v)
{
    put16(b, v & 0xffff);
    put16(b, v >> 16);
}

static char *upath(const char *p)
{
    if (!p || !*p)
        return NULL;
    char *u = strdup(p);
    for (char *c = u; c && *c; c++)
        if (*c == '\\')
            *c = '/';
    return u;
}

/* Next code point of a UTF-8 string; advances *s. */
static unsigned utf8_next(const unsigned char **s)
{
    const unsigned char *p = *s;
    unsigned c = *p++;
    int more = c >= 0xf0 ? 3 : c >= 0xe0 ? 2 : c >= 0xc0 ? 1 : 0;
    if (more)
        c &= 0x3f >> more;
    while (more-- > 0 && (*p & 0xc0) == 0x80)
        c = (c << 6) | (*p++ & 0x3f);
    *s = p;
    return c;
}

static int is_pdf(const char *path)
{
    char head[5] = { 0 };
    FILE *f = fopen(path, "rb");
    if (!f)
        return 0;
    size_t n = fread(head, 1, 4, f);
    fclose(f);
    return n == 4 && memcmp(head, "%PDF", 4) == 0;
}

static int by_name(const struct dirent **a, const struct dirent **b)
{
    return strcmp((*a)->d_name, (*b)->d_name);
}

/* The pages of a PDF as images: pdftoppm writes them into a fresh folder under tmp, which is
 * removed again once they are read. */
static PIXA *pdf_pages(const char *path, const char *tmp)
{
    char dir[4096];
    snprintf(dir, sizeof dir, "%s/ocrpdfXXXXXX", tmp && *tmp ? tmp : "/tmp");
    if (!mkdtemp(dir))
        return NULL;
    char prefix[4200];
    snprintf(prefix, sizeof prefix, "%s/p", dir);
    char *argv[] = { "pdftoppm", "-r", PDF_DPI, "-png", (char *)path, prefix, NULL };
    pid_t pid;
    int status = -1;
    if (posix_spawnp(&pid, "pdftoppm", NULL, NULL, argv, environ) == 0)
        waitpid(pid, &status, 0);
    PIXA *pixa = pixaCreate(0);
    struct dirent **names = NULL;
    int n = scandir(dir, &names, NULL, by_name);
    for (int i = 0; i < n; i++) {
        char file[4600];
        snprintf(file, sizeof file, "%s/%s", dir, names[i]->d_name);
        if (names[i]->d_name[0] != '.') {
            PIX *pix = pixRead(file);
            if (pix)
                pixaAddPix(pixa, pix, L_INSERT);
            unlink(file);
        }
        free(names[i]);
    }
    free(names);
    rmdir(dir);
    if (pixaGetCount(pixa) == 0)
        pixaDestroy(&pixa);
    return pixa;
}

/* All pages of an image or PDF file; NULL when it cannot be read. Pages without a resolution
 * count as 300 dpi (a scan), so that the PDF export gets a page size. */
static PIXA *load_pages(const char *path, const char *tmp)
{
    PIXA *pixa = NULL;
    l_int32 format = IFF_UNKNOWN;
    if (is_pdf(path))
        pixa = pdf_pages(path, tmp);
    else if (findFileFormat(path, &format) == 0 && L_FORMAT_IS_TIFF(format))
        pixa = pixaReadMultipageTiff(path);
    else {
        PIX *pix = pixRead(path);
        if (pix) {
            pixa = pixaCreate(1);
            pixaAddPix(pixa, pix, L_INSERT);
        }
    }
    for (int i = 0; pixa && i < pixaGetCount(pixa); i++) {
        PIX *pix = pixaGetPix(pixa, i, L_CLONE);
        if (pixGetXRes(pix) <= 0 || pixGetYRes(pix) <= 0)
            pixSetResolution(pix, 300, 300);
        pixDestroy(&pix);
    }
    return pixa;
}

/* A Tesseract instance for the language and data folder, falling back to the German data of the
 * system when they are not there. */
static TessBaseAPI *tess_open(const char *lang, const char *datadir)
{
    TessBaseAPI *api = TessBaseAPICreate();
    if (!api)
        return NULL;
    char *dir = upath(datadir);
    struct stat st;
    if (dir && (stat(dir, &st) != 0 || !S_ISDIR(st.st_mode))) {
        free(dir);
        dir = NULL;
    }
    int rc = TessBaseAPIInit3(api, dir, lang && *lang ? lang : DEFAULT_LANG);
    if (rc != 0)
        rc = TessBaseAPIInit3(api, NULL, DEFAULT_LANG);
    free(dir);
    if (rc != 0) {
        TessBaseAPIDelete(api);
        return NULL;
    }
    return api;
}

static void record(buf_t *s2d, unsigned code, int conf, int zone, int l, int t, int r, int b)
{
    put16(s2d, code);
    unsigned char c[4] = { conf < 0 ? 0 : conf > 100 ? 100 : conf, 0, 0, zone > 255 ? 255 : zone };
    put(s2d, c, 4);
    put16(s2d, 0);
    put16(s2d, l < 0 ? 0 : l);
    put16(s2d, r < 0 ? 0 : r);
    put16(s2d, t < 0 ? 0 : t);
    put16(s2d, b < 0 ? 0 : b);
}

/* Recognises one page into text (and, when s2d is given, its character records). */
static void ocr_page(TessBaseAPI *api, PIX *pix, buf_t *text, buf_t *s2d)
{
    TessBaseAPISetImage2(api, pix);
    if (TessBaseAPIRecognize(api, NULL) != 0)
        return;
    TessResultIterator *ri = TessBaseAPIGetIterator(api);
    if (!ri)
        return;
    TessPageIterator *pi = TessResultIteratorGetPageIterator(ri);
    int first = 1, zone = 0, pt = 0, pr = 0, pb = 0;
    do {
        char *sym = TessResultIteratorGetUTF8Text(ri, RIL_SYMBOL);
        if (!sym)
            continue;
        int l, t, r, b;
        TessPageIteratorBoundingBox(pi, RIL_SYMBOL, &l, &t, &r, &b);
        if (TessPageIteratorIsAtBeginningOf(pi, RIL_BLOCK))
            zone++;
        if (!first && TessPageIteratorIsAtBeginningOf(pi, RIL_TEXTLINE))
            puts_(text, "\r\n");
        else if (!first && TessPageIteratorIsAtBeginningOf(pi, RIL_WORD)) {
            int wl, wt, wr, wb;
            TessPageIteratorBoundingBox(pi, RIL_WORD, &wl, &wt, &wr, &wb);
            puts_(text, " ");
            if (s2d)
                record(s2d, ' ', 100, zone, pr, pt < wt ? pt : wt, wl > pr ? wl : pr, pb > wb ? pb : wb);
        }
        first = 0;
        puts_(text, sym);
        int conf = (int)(TessResultIteratorConfidence(ri, RIL_SYMBOL) + 0.5f);
        for (const unsigned char *p = (const unsigned char *)sym; s2d && *p;) {
            unsigned cp = utf8_next(&p);
            if (cp >= 0x10000) {
                cp -= 0x10000;
                record(s2d, 0xd800 + (cp >> 10), conf, zone, l, t, r, b);
                cp = 0xdc00 + (cp & 0x3ff);
            }
            record(s2d, cp, conf, zone, l, t, r, b);
        }
        pt = t; pr = r; pb = b;
        TessDeleteText(sym);
    } while (TessResultIteratorNext(ri, RIL_SYMBOL));
    if (!first)
        puts_(text, "\r\n");
    TessResultIteratorDelete(ri);
}

/* OCR of a file into the text file with S2D data; 1 when the file was written. */
static int ocr_to_file(const char *in, const char *out, const char *tmp, const char *lang, const char *datadir)
{
    char *src = upath(in), *dst = upath(out), *tdir = upath(tmp);
    int ok = 0;
    PIXA *pages = src && dst ? load_pages(src, tdir) : NULL;
    TessBaseAPI *api = pages ? tess_open(lang, datadir) : NULL;
    if (api) {
        buf_t text = { 0 }, s2d = { 0 };
        uint32_t w = 0, h = 0;
        for (int i = 0; i < pixaGetCount(pages); i++) {
            PIX *pix = pixaGetPix(pages, i, L_CLONE);
            if (i == 0) {
                w = pixGetWidth(pix);
                h = pixGetHeight(pix);
            }
            ocr_page(api, pix, &text, i == 0 ? &s2d : NULL);
            pixDestroy(&pix);
        }
        FILE *f = fopen(dst, "wb");
        if (f) {
            if (text.n)
                fwrite(text.d, 1, text.n, f);
            if (s2d.n) {
                buf_t head = { 0 };
                puts_(&head, S2D_MARK "\r\n");
                put32(&head, w);
                put32(&head, h);
                fwrite(head.d, 1, head.n, f);
                fwrite(s2d.d, 1, s2d.n, f);
                free(head.d);
            }
            ok = fclose(f) == 0;
        }
        free(text.d);
        free(s2d.d);
        TessBaseAPIEnd(api);
        TessBaseAPIDelete(api);
    }
    pixaDestroy(&pages);
    free(src);
    free(dst);
    free(tdir);
    return ok;
}

/* HLS lightness on the 0..240 scale of Windows' ColorRGBToHLS. */
static int hls_lightness(int r, int g, int b)
{
    int mx = r > g ? (r > b ? r : b) : (g > b ? g : b);
    int mn = r < g ? (r < b ? r : b) : (g < b ? g : b);
    return ((mx + mn) * 240 + 255) / (2 * 255);
}

static int hls_drop(const char *in, const char *out, int sep, float left, float top, float width, float height)
{
    char *src = upath(in), *dst = upath(out);
    int ok = 0;
    PIX *pix = src ? pixRead(src) : NULL;
    PIX *rgb = pix ? pixConvertTo32(pix) : NULL;
    if (rgb && width > 0 && height > 0) {
        int w = pixGetWidth(rgb), h = pixGetHeight(rgb);
        BOX *box = boxCreate((int)(left * w), (int)(top * h), (int)(width * w), (int)(height * h));
        PIX *clip = box ? pixClipRectangle(rgb, box, NULL) : NULL;
        boxDestroy(&box);
        pixDestroy(&rgb);
        rgb = clip;
    }
    if (rgb && dst) {
        int w = pixGetWidth(rgb), h = pixGetHeight(rgb);
        PIX *bw = pixCreate(w, h, 8);
        if (bw) {
            pixCopyResolution(bw, pix);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++) {
                    l_int32 r, g, b;
                    pixGetRGBPixel(rgb, x, y, &r, &g, &b);
                    pixSetPixel(bw, x, y, hls_lightness(r, g, b) < sep ? 0 : 255);
                }
            ok = pixWriteImpliedFormat(dst, bw, 0, 0) == 0;
            pixDestroy(&bw);
        }
    }
    pixDestroy(&rgb);
    pixDestroy(&pix);
    free(src);
    free(dst);
    return ok;
}

int HLSCPP(const char *szIn, const char *szOut, int nSep2HLS4Ocr, float przLeft, float przTop,
           float przWidth, float przHeight)
{
    return hls_drop(szIn, szOut, nSep2HLS4Ocr, przLeft, przTop, przWidth, przHeight);
}

void DoTheOcr(const char *szIn, const char *szOut, const char *tmp)
{
    ocr_to_file(szIn, szOut, tmp, DEFAULT_LANG, NULL);
}

int CreateUAOcrHLS(const char *szIn, const char *szOut, const char *szLanguage, const char *szTessDataDir, int nHLS)
{
    if (nHLS <= 0)
        return ocr_to_file(szIn, szOut, NULL, szLanguage, szTessDataDir);
    char *out = upath(szOut);
    if (!out)
        return 0;
    char *tmp = malloc(strlen(out) + 16);
    sprintf(tmp, "%s.hls.png", out);
    int ok = hls_drop(szIn, tmp, nHLS, 0, 0, 0, 0) && ocr_to_file(tmp, out, NULL, szLanguage, szTessDataDir);
    unlink(tmp);
    free(tmp);
    free(out);
    return ok;
}

int CreateUAOcr(const char *szInFile, const char *szOutFile, const char *szLanguage, const char *szTessDataDir)
{
    return CreateUAOcrHLS(szInFile, szOutFile, szLanguage, szTessDataDir, -1);
}

/* RTF text of a UTF-8 string: control characters escaped, others as \uN. */
static void rtf_text(buf_t *b, const char *s)
{
    for (const unsigned char *p = (const unsigned char *)s; *p;) {
        unsigned c = utf8_next(&p);
        char esc[16];
        if (c == '\n')
            puts_(b, "\\par\n");
        else if (c == '\r')
            continue;
        else if (c == '\\' || c == '{' || c == '}') {
            snprintf(esc, sizeof esc, "\\%c", c);
            puts_(b, esc);
        } else if (c < 0x80) {
            char ch = (char)c;
            put(b, &ch, 1);
        } else {
            snprintf(esc, sizeof esc, "\\u%d?", c < 0x10000 ? (int)(int16_t)c : '?');
            puts_(b, esc);
        }
    }
}

enum { EXP_PDF = 1, EXP_XLS = 2, EXP_RTF = 3, EXP_HTML = 4 };

void OcrExp(const char *szIn, const char *szOut, int nArt)
{
    char *out = upath(szOut);
    if (!szIn || !out || (nArt != EXP_PDF && nArt != EXP_RTF && nArt != EXP_HTML)) {
        free(out);
        return;
    }
    TessBaseAPI *api = tess_open(DEFAULT_LANG, NULL);
    if (!api) {
        free(out);
        return;
    }
    /* The renderers append their own extension to this base name; the result is renamed to out. */
    char *base = malloc(strlen(out) + 16);
    sprintf(base, "%s.ocrexp", out);
    TessResultRenderer *rnd = NULL;
    if (nArt == EXP_PDF)
        rnd = TessPDFRendererCreate(base, TessBaseAPIGetDatapath(api), 0);
    else if (nArt == EXP_HTML)
        rnd = TessHOcrRendererCreate(base);
    buf_t rtf = { 0 };
    int pages = 0;
    if (rnd)
        TessResultRendererBeginDocument(rnd, "");
    else
        puts_(&rtf, "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\f0\\fs22\n");
    for (const char *p = szIn; *p; p += strlen(p) + 1) {
        char *file = upath(p);
        PIXA *pixa = load_pages(file, NULL);
        for (int i = 0; pixa && i < pixaGetCount(pixa); i++, pages++) {
            PIX *pix = pixaGetPix(pixa, i, L_CLONE);
            if (rnd)
                TessBaseAPIProcessPage(api, pix, pages, file, NULL, 0, rnd);
            else {
                TessBaseAPISetImage2(api, pix);
                char *t = TessBaseAPIGetUTF8Text(api);
                if (pages)
                    puts_(&rtf, "\\page\n");
                if (t)
                    rtf_text(&rtf, t);
                TessDeleteText(t);
            }
            pixDestroy(&pix);
        }
        pixaDestroy(&pixa);
        free(file);
    }
    if (rnd) {
        TessResultRendererEndDocument(rnd);
        char *made = malloc(strlen(base) + 16);
        sprintf(made, "%s.%s", base, TessResultRendererExtention(rnd));
        TessDeleteResultRenderer(rnd);
        if (pages)
            rename(made, out);
        else
            unlink(made);
        free(made);
    } else if (pages) {
        puts_(&rtf, "}\n");
        FILE *f = fopen(out, "wb");
        if (f) {
            fwrite(rtf.d, 1, rtf.n, f);
            fclose(f);
        }
    }
    free(rtf.d);
    free(base);
    free(out);
    TessBaseAPIEnd(api);
    TessBaseAPIDelete(api);
}
