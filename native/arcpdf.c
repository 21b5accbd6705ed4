/* The archive store of commonVALLERA (see archive.c), the parts that write other files:
 *   arcToPDF   joins the pages of a Heftung into DEF_TMP\<user>PD<PDF_LAST:00000>.pdf (PDF_LAST
 *              of the user's SYS_USER_PREF counted up first, as Archive.BuildAndArchive.cs/Archive.NativeArchiving.cs read it
 *              after the call) with their text in the .txt of the same name; the Heftung then
 *              holds that PDF as its one page. Pages may be TIFF (every image of the file is a
 *              page, written as Flate-compressed gray, black-and-white or RGB) or JPEG (taken
 *              over as it is); one page that is a PDF is taken as the PDF itself. Other kinds,
 *              and PDFs among other pages, give false (the caller's NO_CONVERT_TO_PDF).
 *   zipAllDirs writes the folders of strDirs2zip (separated by ';') with all their files into
 *              the ZIP file strZipPath, each under its folder's name. No caller in the tree. */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <tiffio.h>
#include <zlib.h>
#include "archive.h"

typedef struct {
    int w, h, bpc;
    const char *space, *filter;
    double xdpi, ydpi;
    unsigned char *data;
    size_t len;
} img_t;

typedef struct { img_t *v; int n, cap; } imgs_t;

static img_t *img_add(imgs_t *a)
{
    if (a->n == a->cap) {
        img_t *nv = realloc(a->v, (size_t)(a->cap = a->cap ? a->cap * 2 : 8) * sizeof *nv);
        if (!nv) return NULL;
        a->v = nv;
    }
    img_t *i = &a->v[a->n++];
    memset(i, 0, sizeof *i);
    return i;
}

static int deflate_into(img_t *im, const unsigned char *raw, size_t n)
{
    uLongf out = compressBound(n);
    im->data = malloc(out);
    if (!im->data || compress2(im->data, &out, raw, n, 6) != Z_OK) return -1;
    im->len = out;
    im->filter = "FlateDecode";
    return 0;
}

/* Every image of a TIFF file as a page. */
static int tiff_pages(const char *path, imgs_t *out)
{
    TIFFSetWarningHandler(NULL);
    TIFF *t = TIFFOpen(path, "r");
    if (!t) return -1;
    int rc = 0;
    do {
        uint32_t w = 0, h = 0;
        uint16_t bps = 8, spp = 1, unit = RESUNIT_INCH;
        float xr = 0, yr = 0;
        TIFFGetField(t, TIFFTAG_IMAGEWIDTH, &w);
        TIFFGetField(t, TIFFTAG_IMAGELENGTH, &h);
        TIFFGetFieldDefaulted(t, TIFFTAG_BITSPERSAMPLE, &bps);
        TIFFGetFieldDefaulted(t, TIFFTAG_SAMPLESPERPIXEL, &spp);
        TIFFGetFieldDefaulted(t, TIFFTAG_RESOLUTIONUNIT, &unit);
        if (!TIFFGetField(t, TIFFTAG_XRESOLUTION, &xr) || xr <= 0) xr = 72;
        if (!TIFFGetField(t, TIFFTAG_YRESOLUTION, &yr) || yr <= 0) yr = xr;
        if (unit == RESUNIT_CENTIMETER) { xr *= 2.54f; yr *= 2.54f; }
        uint32_t *px = w && h ? _TIFFmalloc((tmsize_t)w * h * sizeof *px) : NULL;
        img_t *im = px ? img_add(out) : NULL;
        if (!im || !TIFFReadRGBAImageOriented(t, w, h, px, ORIENTATION_TOPLEFT, 0)) {
            if (px) _TIFFfree(px);
            rc = -1;
            break;
        }
        im->w = (int)w; im->h = (int)h; im->xdpi = xr; im->ydpi = yr;
        int gray = 1;
        for (size_t i = 0; gray && i < (size_t)w * h; i++)
            gray = TIFFGetR(px[i]) == TIFFGetG(px[i]) && TIFFGetG(px[i]) == TIFFGetB(px[i]);
        size_t row, n;
        unsigned char *raw;
        if (bps == 1 && spp == 1) {
            row = (w + 7) / 8;
            raw = calloc(n = row * h, 1);
            for (uint32_t y = 0; raw && y < h; y++)
                for (uint32_t x = 0; x < w; x++)
                    if (TIFFGetR(px[(size_t)y * w + x]) >= 128) raw[y * row + x / 8] |= (unsigned char)(0x80 >> (x % 8));
            im->bpc = 1; im->space = "DeviceGray";
        } else if (gray) {
            raw = malloc(n = (size_t)w * h);
            for (size_t i = 0; raw && i < n; i++) raw[i] = (unsigned char)TIFFGetR(px[i]);
            im->bpc = 8; im->space = "DeviceGray";
        } else {
            raw = malloc(n = (size_t)w * h * 3);
            for (size_t i = 0; raw && i < (size_t)w * h; i++) {
                raw[3 * i] = (unsigned char)TIFFGetR(px[i]);
                raw[3 * i + 1] = (unsigned char)TIFFGetG(px[i]);
                raw[3 * i + 2] = (unsigned char)TIFFGetB(px[i]);
            }
            im->bpc = 8; im->space = "DeviceRGB";
        }
        _TIFFfree(px);
        int r = raw ? deflate_into(im, raw, n) : -1;
        free(raw);
        if (r) { rc = -1; break; }
    } while (TIFFReadDirectory(t));
    TIFFClose(t);
    return rc;
}

/* A JPEG file as a page: its data as it is (DCTDecode), size from the frame header. */
static int jpeg_page(unsigned char *d, size_t n, imgs_t *out)
{
    double dpi = 72;
    for (size_t i = 2; i + 9 < n; ) {
        if (d[i] != 0xFF) return -1;
        int m = d[i + 1];
        size_t len = (size_t)(d[i + 2] << 8 | d[i + 3]);
        if (m == 0xE0 && i + 16 < n && memcmp(d + i + 4, "JFIF", 4) == 0 && d[i + 11] == 1)
            dpi = d[i + 12] << 8 | d[i + 13];
        if ((m >= 0xC0 && m <= 0xC3) || (m >= 0xC5 && m <= 0xC7) || (m >= 0xC9 && m <= 0xCB) || (m >= 0xCD && m <= 0xCF)) {
            img_t *im = img_add(out);
            if (!im) return -1;
            im->h = d[i + 5] << 8 | d[i + 6];
            im->w = d[i + 7] << 8 | d[i + 8];
            im->bpc = 8;
            im->space = d[i + 9] == 1 ? "DeviceGray" : d[i + 9] == 4 ? "DeviceCMYK" : "DeviceRGB";
            im->filter = "DCTDecode";
            im->xdpi = im->ydpi = dpi > 0 ? dpi : 72;
            im->data = d;
            im->len = n;
            return 0;
        }
        i += 2 + len;
    }
    return -1;
}

static int write_pdf(const char *path, imgs_t *a)
{
    FILE *f = fopen(path, "wb");
    if (!f) return -1;
    int nobj = 2 + 3 * a->n;
    long *off = calloc((size_t)nobj + 1, sizeof *off);
    fputs("%PDF-1.4\n%\xE2\xE3\xCF\xD3\n", f);
    off[1] = ftell(f);
    fputs("1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n", f);
    off[2] = ftell(f);
    fputs("2 0 obj\n<< /Type /Pages /Kids [", f);
    for (int i = 0; i < a->n; i++) fprintf(f, " %d 0 R", 3 + 3 * i);
    fprintf(f, " ] /Count %d >>\nendobj\n", a->n);
    for (int i = 0; i < a->n; i++) {
        img_t *im = &a->v[i];
        double pw = im->w * 72.0 / im->xdpi, ph = im->h * 72.0 / im->ydpi;
        char content[128];
        int cl = snprintf(content, sizeof content, "q %.2f 0 0 %.2f 0 0 cm /Im0 Do Q\n", pw, ph);
        off[3 + 3 * i] = ftell(f);
        fprintf(f, "%d 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 %.2f %.2f] /Contents %d 0 R"
                   " /Resources << /XObject << /Im0 %d 0 R >> >> >>\nendobj\n", 3 + 3 * i, pw, ph, 4 + 3 * i, 5 + 3 * i);
        off[4 + 3 * i] = ftell(f);
        fprintf(f, "%d 0 obj\n<< /Length %d >>\nstream\n%sendstream\nendobj\n", 4 + 3 * i, cl, content);
        off[5 + 3 * i] = ftell(f);
        fprintf(f, "%d 0 obj\n<< /Type /XObject /Subtype /Image /Width %d /Height %d /ColorSpace /%s"
                   " /BitsPerComponent %d /Filter /%s /Length %zu >>\nstream\n",
                5 + 3 * i, im->w, im->h, im->space, im->bpc, im->filter, im->len);
        fwrite(im->data, 1, im->len, f);
        fputs("\nendstream\nendobj\n", f);
    }
    long xref = ftell(f);
    fprintf(f, "xref\n0 %d\n0000000000 65535 f \n", nobj + 1);
    for (int i = 1; i <= nobj; i++) fprintf(f, "%010ld 00000 n \n", off[i]);
    fprintf(f, "trailer\n<< /Size %d /Root 1 0 R >>\nstartxref\n%ld\n%%%%EOF\n", nobj + 1, xref);
    free(off);
    return fclose(f) == 0 ? 0 : -1;
}

/* Counts PDF_LAST of the user up by one and returns the new value; -1 on error. */
static int next_pdf_number(const char *user)
{
    db_t db;
    char *v = NULL, num[16];
    if (db_open(&db) != 0) return -1;
    const char *p[] = { user };
    int found = db_scalar(&db, "SELECT WERT FROM SYS_USER_PREF WHERE KUERZEL=? AND SCHLUESSEL='PDF_LAST'", 1, p, &v);
    int n = found == 1 ? atoi(v) + 1 : 1;
    free(v);
    snprintf(num, sizeof num, "%d", n);
    const char *q[] = { num, user };
    int rc = found < 0 ? -1
           : found == 1 ? db_run(&db, "UPDATE SYS_USER_PREF SET WERT=? WHERE KUERZEL=? AND SCHLUESSEL='PDF_LAST'", 2, q)
           : db_run(&db, "INSERT INTO SYS_USER_PREF (WERT, KUERZEL, SCHLUESSEL) VALUES (?, ?, 'PDF_LAST')", 2, q);
    db_close(&db);
    return rc == 0 ? n : -1;
}

int arcToPDF(int64_t h)
{
    heft_t *f = arc_heft(h);
    if (!f || !arc_heft_pages(f)) return 0;
    int num = next_pdf_number(cvUserKuerzel());
    char *tmpwin = getTMP(), *tmp = arc_path(tmpwin);
    free(tmpwin);
    if (num < 0 || !tmp) { free(tmp); return 0; }
    arc_mkdirs(tmp);
    sb_t pdf = {0}, txt = {0}, text = {0};
    char name[64];
    snprintf(name, sizeof name, "/%sPD%05d", cvUserKuerzel(), num);
    sb_str(&pdf, tmp); sb_str(&pdf, name); sb_str(&pdf, ".pdf");
    sb_str(&txt, tmp); sb_str(&txt, name); sb_str(&txt, ".txt");
    free(tmp);

    imgs_t imgs = {0};
    unsigned char **keep = calloc((size_t)arc_heft_pages(f), sizeof *keep);
    int ok = keep != NULL, pages = 0;
    for (int i = 0; ok && i < arc_heft_pages(f); i++) {
        if (!arc_heft_page(f, i, 0)) continue;
        pages++;
        char *p = arc_path(arc_heft_page(f, i, 0)), *tp = arc_path(arc_heft_page(f, i, 1));
        size_t len = 0, tlen;
        unsigned char *d = p ? arc_read_file(p, &len) : NULL, *t = tp ? arc_read_file(tp, &tlen) : NULL;
        if (t) { sb_add(&text, (char *)t, tlen); sb_str(&text, "\n"); free(t); }
        if (!d || len < 4) ok = 0;
        else if (memcmp(d, "%PDF", 4) == 0) ok = arc_heft_pages(f) == 1 && arc_write_file(pdf.s, d, len) == 0;
        else if (memcmp(d, "II*\0", 4) == 0 || memcmp(d, "MM\0*", 4) == 0) ok = tiff_pages(p, &imgs) == 0;
        else if (d[0] == 0xFF && d[1] == 0xD8) { ok = jpeg_page(d, len, &imgs) == 0; keep[i] = d; d = NULL; }
        else ok = 0;
        free(d); free(p); free(tp);
    }
    if (ok && imgs.n) ok = write_pdf(pdf.s, &imgs) == 0;
    else if (ok && !pages) ok = 0;
    if (ok) ok = arc_write_file(txt.s, text.s ? text.s : "", text.n) == 0;
    for (int i = 0; i < imgs.n; i++)
        if (strcmp(imgs.v[i].filter, "DCTDecode")) free(imgs.v[i].data);
    for (int i = 0; keep && i < arc_heft_pages(f); i++) free(keep[i]);
    free(keep);
    free(imgs.v);
    if (ok) arc_heft_set_single_page(f, pdf.s, txt.s);
    free(pdf.s); free(txt.s); free(text.s);
    return ok;
}

/* ---- zipAllDirs ---- */

typedef struct { FILE *f; sb_t central; int count; } zip_t;

static void put16(unsigned char *p, unsigned v) { p[0] = (unsigned char)v; p[1] = (unsigned char)(v >> 8); }
static void put32(unsigned char *p, unsigned long v) { put16(p, v & 0xFFFF); put16(p + 2, (v >> 16) & 0xFFFF); }

static int zip_file(zip_t *z, const char *path, const char *entry, time_t mtime)
{
    size_t len;
    unsigned char *d = arc_read_file(path, &len);
    if (!d) return -1;
    uLong crc = crc32(0L, d, (uInt)len);
    uLongf clen = compressBound(len);
    unsigned char *c = malloc(clen);
    z_stream s = {0};
    int ok = c && deflateInit2(&s, 6, Z_DEFLATED, -15, 8, Z_DEFAULT_STRATEGY) == Z_OK;
    if (ok) {
        s.next_in = d; s.avail_in = (uInt)len; s.next_out = c; s.avail_out = (uInt)clen;
        ok = deflate(&s, Z_FINISH) == Z_STREAM_END;
        clen = s.total_out;
        deflateEnd(&s);
    }
    struct tm tm;
    localtime_r(&mtime, &tm);
    unsigned dtime = (unsigned)(tm.tm_hour << 11 | tm.tm_min << 5 | tm.tm_sec / 2);
    unsigned ddate = (unsigned)((tm.tm_year - 80) << 9 | (tm.tm_mon + 1) << 5 | tm.tm_mday);
    size_t nlen = strlen(entry);
    long at = ftell(z->f);
    unsigned char h[46] = {0};
    put32(h, 0x04034b50); put16(h + 4, 20); put16(h + 6, 0x0800); put16(h + 8, 8);
    put16(h + 10, dtime); put16(h + 12, ddate); put32(h + 14, crc); put32(h + 18, clen);
    put32(h + 22, len); put16(h + 26, (unsigned)nlen);
    if (ok) ok = fwrite(h, 1, 30, z->f) == 30 && fwrite(entry, 1, nlen, z->f) == nlen && fwrite(c, 1, clen, z->f) == clen;
    memset(h, 0, sizeof h);
    put32(h, 0x02014b50); put16(h + 4, 20); put16(h + 6, 20); put16(h + 8, 0x0800); put16(h + 10, 8);
    put16(h + 12, dtime); put16(h + 14, ddate); put32(h + 16, crc); put32(h + 20, clen); put32(h + 24, len);
    put16(h + 28, (unsigned)nlen); put32(h + 42, (unsigned long)at);
    sb_add(&z->central, (char *)h, 46);
    sb_add(&z->central, entry, nlen);
    z->count++;
    free(c);
    free(d);
    return ok ? 0 : -1;
}

static int zip_dir(zip_t *z, const char *dir, const char *prefix)
{
    DIR *d = opendir(dir);
    if (!d) return -1;
    struct dirent *e;
    int rc = 0;
    while (rc == 0 && (e = readdir(d))) {
        if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
        sb_t p = {0}, n = {0};
        struct stat st;
        sb_str(&p, dir); sb_str(&p, "/"); sb_str(&p, e->d_name);
        sb_str(&n, prefix); sb_str(&n, "/"); sb_str(&n, e->d_name);
        if (stat(p.s, &st) == 0)
            rc = S_ISDIR(st.st_mode) ? zip_dir(z, p.s, n.s) : S_ISREG(st.st_mode) ? zip_file(z, p.s, n.s, st.st_mtime) : 0;
        free(p.s);
        free(n.s);
    }
    closedir(d);
    return rc;
}

/* 0 written; -1 a folder or file could not be read or the ZIP file not written. */
int zipAllDirs(const char *strZipPath, const char *strDirs2zip)
{
    char *zp = arc_path(strZipPath);
    if (!zp || !strDirs2zip) { free(zp); return -1; }
    zip_t z = { fopen(zp, "wb"), {0}, 0 };
    free(zp);
    if (!z.f) return -1;
    int rc = 0;
    char *list = strdup(strDirs2zip), *save = NULL;
    for (char *t = strtok_r(list, ";", &save); t && rc == 0; t = strtok_r(NULL, ";", &save)) {
        if (!*t) continue;
        char *dir = arc_path(t);
        size_t l = dir ? strlen(dir) : 0;
        while (l > 1 && dir[l - 1] == '/') dir[--l] = 0;
        rc = dir ? zip_dir(&z, dir, arc_basename(dir)) : -1;
        free(dir);
    }
    free(list);
    long at = ftell(z.f);
    unsigned char e[22] = {0};
    put32(e, 0x06054b50); put16(e + 8, (unsigned)z.count); put16(e + 10, (unsigned)z.count);
    put32(e + 12, z.central.n); put32(e + 16, (unsigned long)at);
    if (z.central.n && fwrite(z.central.s, 1, z.central.n, z.f) != z.central.n) rc = -1;
    if (fwrite(e, 1, 22, z.f) != 22) rc = -1;
    if (fclose(z.f) != 0) rc = -1;
    free(z.central.s);
    return rc;
}
