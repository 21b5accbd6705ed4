/* The archive store of commonVALLERA (part of libcommonVALLERA.so, see commonVALLERA.c), written
 * from its callers in 047 Archive*.cs, Imports_ArcDoc.cs, ArcPageUnionAccessor.cs and MD5Std.cs:
 *   archiving:  arcCreateHeftung2, arcAddPage, arcAddFieldInfo, arcArchiviere,
 *               arcArchiviereMandant, arcReleaseHeftung, arcToPDF (arcpdf.c), arcCreateIndexZero
 *   fetching:   v0HoleDok, v0HoleDokSilent, v0HoleDokSilentOnce, v0GetMaxOutputPathLen,
 *               OPEN_arcHoleDok, CLOSE_arcHoleDok, CPP_AddExistingVt2ArcPage
 *   helpers:    ChecksumMD5File, zipAllDirs (arcpdf.c)
 * The database is reached through unixODBC with the connect string the start chain hands over
 * with SetDSN. A document version is one row of SYS_SUCHTAB (a column per folder field, the
 * version chain UID_BASE/UID_PARENT/CHILD_COUNT, VOLLTEXT); each stored file is one row of
 * SYS_DOKUMENTE (HEFT_ID, SEITE from 1, ART 0 page / 1 text / 2 index / 3 thumbnail /
 * 4 annotation, DATEINAME, MD5, VERSION 1, LO_ID, SEG, OFFS, ARO) and one record in a segment
 * file UA<SEG:000000>.SEG of the storage place (SYS_LAGERORTE.PATH of LO_ID; new files go to
 * SYSPARA_ SYSAKTLOPATH, starting at segment SYS_ARC_BASE_SEG; a segment is full at 100 MB less
 * 10 KB and is then made read-only, as the archive service does).
 * The byte layout inside a segment is this store's own (the product's layout is not in the
 * tree): at OFFS a record of
 *     8 bytes "UAREC001", 8 bytes data length (little endian), 4 bytes name length,
 *     16 bytes MD5 of the data, the name (UTF-8), the data.
 * Writers hold an exclusive flock on the segment while they append; readers a shared one.
 * Paths from the callers are Windows paths: '\' becomes '/', and a part that does not exist is
 * looked up without regard to case (as MONO_IOMAP=all does for the managed side). */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/random.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>
#include <openssl/evp.h>
#include "archive.h"

#define SEG_FULL (104857600LL - 10240LL)
#define REC_MAGIC "UAREC001"
#define REC_HEAD 36

/* ---- paths ---- */

/* Finds each missing part of p (already with '/') without regard to case; p keeps its length. */
static void resolve_case(char *p)
{
    char *s = p;
    while (*s == '/') s++;
    while (*s) {
        char *e = strchr(s, '/');
        char save = e ? *e : 0;
        if (e) *e = 0;
        struct stat st;
        if (stat(p, &st) != 0) {
            char *slash = strrchr(p, '/');
            const char *dir = slash == p ? "/" : (slash ? p : ".");
            if (slash && slash != p) *slash = 0;
            DIR *d = opendir(dir);
            if (slash && slash != p) *slash = '/';
            int found = 0;
            if (d) {
                struct dirent *de;
                while ((de = readdir(d))) {
                    if (strlen(de->d_name) == strlen(s) && strcasecmp(de->d_name, s) == 0) {
                        memcpy(s, de->d_name, strlen(s));
                        found = 1;
                        break;
                    }
                }
                closedir(d);
            }
            if (!found) {
                if (e) *e = save;
                return;
            }
        }
        if (!e) return;
        *e = save;
        s = e + 1;
        while (*s == '/') s++;
    }
}

char *arc_path(const char *win)
{
    if (!win || !*win)
        return NULL;
    char *p = strdup(win);
    if (!p)
        return NULL;
    for (char *c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    if (access(p, F_OK) != 0)
        resolve_case(p);
    return p;
}

/* Creates dir and its parents (dir already a local path). */
int arc_mkdirs(const char *dir)
{
    char *p = strdup(dir);
    if (!p) return -1;
    for (char *c = p + 1; *c; c++) {
        if (*c == '/') {
            *c = 0;
            mkdir(p, 0777);
            *c = '/';
        }
    }
    int rc = (mkdir(p, 0777) == 0 || errno == EEXIST) ? 0 : -1;
    free(p);
    return rc;
}

const char *arc_basename(const char *path)
{
    const char *b = path;
    for (const char *c = path; *c; c++)
        if (*c == '/' || *c == '\\')
            b = c + 1;
    return b;
}

unsigned char *arc_read_file(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    size_t cap = 65536, n = 0, r;
    unsigned char *buf = malloc(cap + 1);
    while (buf && (r = fread(buf + n, 1, cap - n, f)) > 0) {
        n += r;
        if (n == cap) {
            unsigned char *nb = realloc(buf, (cap *= 2) + 1);
            if (!nb) { free(buf); buf = NULL; }
            else buf = nb;
        }
    }
    int err = ferror(f);
    fclose(f);
    if (!buf || err) { free(buf); return NULL; }
    buf[n] = 0;
    *len = n;
    return buf;
}

int arc_write_file(const char *path, const void *data, size_t len)
{
    FILE *f = fopen(path, "wb");
    if (!f) return -1;
    size_t w = len ? fwrite(data, 1, len, f) : 0;
    return (fclose(f) == 0 && w == len) ? 0 : -1;
}

void arc_md5_hex(const void *data, size_t len, char hex[33], unsigned char raw[16])
{
    unsigned char md[EVP_MAX_MD_SIZE];
    unsigned int n = 0;
    EVP_Digest(data, len, md, &n, EVP_md5(), NULL);
    for (int i = 0; i < 16; i++)
        sprintf(hex + 2 * i, "%02x", md[i]);
    if (raw) memcpy(raw, md, 16);
}

/* ---- strings ---- */

void sb_add(sb_t *b, const char *s, size_t n)
{
    if (!b->s || b->n + n + 1 > b->cap) {
        size_t cap = b->cap ? b->cap : 256;
        while (b->n + n + 1 > cap) cap *= 2;
        char *ns = realloc(b->s, cap);
        if (!ns) return;
        b->s = ns;
        b->cap = cap;
    }
    memcpy(b->s + b->n, s, n);
    b->n += n;
    b->s[b->n] = 0;
}

void sb_str(sb_t *b, const char *s) { sb_add(b, s, strlen(s)); }

/* Number of UTF-16 units of a UTF-8 string (the length the C# callers see). */
static int u16len(const char *s, size_t n)
{
    int len = 0;
    for (size_t i = 0; i < n; i++) {
        unsigned char c = (unsigned char)s[i];
        if ((c & 0xC0) != 0x80) len += (c >= 0xF0) ? 2 : 1;
    }
    return len;
}

/* Byte length of the first `units` UTF-16 units of s. */
static size_t u16prefix(const char *s, int units)
{
    size_t i = 0;
    while (s[i] && units > 0) {
        unsigned char c = (unsigned char)s[i];
        int w = c >= 0xF0 ? 4 : c >= 0xE0 ? 3 : c >= 0xC0 ? 2 : 1;
        units -= (c >= 0xF0) ? 2 : 1;
        if (units < 0) break;
        i += w;
    }
    return i;
}

/* Text files come in UTF-8 (Encoding.Default under Mono); anything else is read as Latin-1. */
static char *to_utf8(const unsigned char *s, size_t n)
{
    size_t i = 0;
    int ok = 1;
    while (i < n && ok) {
        unsigned char c = s[i];
        int w = c < 0x80 ? 1 : (c & 0xE0) == 0xC0 ? 2 : (c & 0xF0) == 0xE0 ? 3 : (c & 0xF8) == 0xF0 ? 4 : 0;
        if (!w || i + w > n) { ok = 0; break; }
        for (int k = 1; k < w; k++)
            if ((s[i + k] & 0xC0) != 0x80) ok = 0;
        i += w;
    }
    sb_t b = {0};
    if (ok) sb_add(&b, (const char *)s, n);
    else
        for (i = 0; i < n; i++) {
            char u[2] = { (char)(0xC0 | (s[i] >> 6)), (char)(0x80 | (s[i] & 0x3F)) };
            if (s[i] < 0x80) sb_add(&b, (const char *)s + i, 1);
            else sb_add(&b, u, 2);
        }
    if (!b.s) sb_add(&b, "", 0);
    return b.s;
}

/* The SYS_SUCHTAB column of an index field: upper case, every character outside A-Z and 0-9
 * becomes '_' (Archive.LoadPagesAndExport.cs GetIdx, CDbFunctions.NormElementNameVorSql). */
void arc_column_name(const char *field, char *out, size_t size)
{
    size_t o = 0;
    for (size_t i = 0; field[i] && o + 2 < size; ) {
        unsigned char c = (unsigned char)field[i];
        if (c < 0x80) {
            char u = (char)toupper(c);
            out[o++] = ((u >= 'A' && u <= 'Z') || (u >= '0' && u <= '9')) ? u : '_';
            i++;
        } else {
            int w = c >= 0xF0 ? 4 : c >= 0xE0 ? 3 : 2;
            out[o++] = '_';
            if (w == 4) out[o++] = '_';
            for (i++; field[i] && ((unsigned char)field[i] & 0xC0) == 0x80; i++);
        }
    }
    out[o] = 0;
}

void arc_new_uid(char out[33])
{
    unsigned char r[16];
    if (getrandom(r, sizeof r, 0) != (ssize_t)sizeof r) {
        srand((unsigned)time(NULL) ^ (unsigned)getpid());
        for (int i = 0; i < 16; i++) r[i] = (unsigned char)rand();
    }
    r[6] = (r[6] & 0x0F) | 0x40;
    r[8] = (r[8] & 0x3F) | 0x80;
    for (int i = 0; i < 16; i++)
        sprintf(out + 2 * i, "%02x", r[i]);
}

/* ---- database ---- */

int db_open(db_t *db)
{
    char dsn[2048];
    memset(db, 0, sizeof *db);
    if (BuildDSN(dsn, (int)sizeof dsn - 32) < 0)
        return -1;
    if (!strcasestr(dsn, "CHARSET="))
        strcat(dsn, strlen(dsn) && dsn[strlen(dsn) - 1] != ';' ? ";CHARSET=utf8mb4" : "CHARSET=utf8mb4");
    if (!SQL_SUCCEEDED(SQLAllocHandle(SQL_HANDLE_ENV, SQL_NULL_HANDLE, &db->env)))
        return -1;
    SQLSetEnvAttr(db->env, SQL_ATTR_ODBC_VERSION, (SQLPOINTER)SQL_OV_ODBC3, 0);
    if (!SQL_SUCCEEDED(SQLAllocHandle(SQL_HANDLE_DBC, db->env, &db->dbc)) ||
        !SQL_SUCCEEDED(SQLDriverConnect(db->dbc, NULL, (SQLCHAR *)dsn, SQL_NTS, NULL, 0, NULL, SQL_DRIVER_NOPROMPT))) {
        db_close(db);
        return -1;
    }
    db->open = 1;
    return 0;
}

void db_close(db_t *db)
{
    if (db->open) SQLDisconnect(db->dbc);
    if (db->dbc) SQLFreeHandle(SQL_HANDLE_DBC, db->dbc);
    if (db->env) SQLFreeHandle(SQL_HANDLE_ENV, db->env);
    memset(db, 0, sizeof *db);
}

void db_autocommit(db_t *db, int on)
{
    SQLSetConnectAttr(db->dbc, SQL_ATTR_AUTOCOMMIT, (SQLPOINTER)(intptr_t)(on ? SQL_AUTOCOMMIT_ON : SQL_AUTOCOMMIT_OFF), 0);
}

int db_end(db_t *db, int commit)
{
    int ok = SQL_SUCCEEDED(SQLEndTran(SQL_HANDLE_DBC, db->dbc, commit ? SQL_COMMIT : SQL_ROLLBACK));
    db_autocommit(db, 1);
    return ok ? 0 : -1;
}

/* Runs sql with n text parameters (NULL pointer = SQL NULL); returns the statement or NULL. */
SQLHSTMT db_exec(db_t *db, const char *sql, int n, const char **params)
{
    SQLHSTMT st;
    SQLLEN *ind = calloc(n > 0 ? (size_t)n : 1, sizeof *ind);
    if (!ind || !SQL_SUCCEEDED(SQLAllocHandle(SQL_HANDLE_STMT, db->dbc, &st))) {
        free(ind);
        return NULL;
    }
    if (!SQL_SUCCEEDED(SQLPrepare(st, (SQLCHAR *)sql, SQL_NTS)))
        goto fail;
    for (int i = 0; i < n; i++) {
        size_t len = params[i] ? strlen(params[i]) : 0;
        ind[i] = params[i] ? (SQLLEN)len : SQL_NULL_DATA;
        if (!SQL_SUCCEEDED(SQLBindParameter(st, (SQLUSMALLINT)(i + 1), SQL_PARAM_INPUT, SQL_C_CHAR,
                len > 4000 ? SQL_LONGVARCHAR : SQL_VARCHAR, len ? len : 1, 0,
                (SQLPOINTER)(params[i] ? params[i] : ""), (SQLLEN)len, &ind[i])))
            goto fail;
    }
    SQLRETURN r = SQLExecute(st);
    if (SQL_SUCCEEDED(r) || r == SQL_NO_DATA) {
        free(ind);
        return st;
    }
fail:
    SQLFreeHandle(SQL_HANDLE_STMT, st);
    free(ind);
    return NULL;
}

int db_run(db_t *db, const char *sql, int n, const char **params)
{
    SQLHSTMT st = db_exec(db, sql, n, params);
    if (!st) return -1;
    SQLFreeHandle(SQL_HANDLE_STMT, st);
    return 0;
}

/* Column col (from 1) of the current row as a malloc'd string; NULL for SQL NULL. */
char *db_col(SQLHSTMT st, int col)
{
    sb_t b = {0};
    char buf[4096];
    SQLLEN ind;
    SQLRETURN r;
    while ((r = SQLGetData(st, (SQLUSMALLINT)col, SQL_C_CHAR, buf, sizeof buf, &ind)) != SQL_NO_DATA) {
        if (!SQL_SUCCEEDED(r)) break;
        if (ind == SQL_NULL_DATA) { free(b.s); return NULL; }
        size_t got = (ind == SQL_NO_TOTAL || ind >= (SQLLEN)sizeof buf) ? sizeof buf - 1 : (size_t)ind;
        sb_add(&b, buf, got);
        if (r == SQL_SUCCESS) break;
    }
    if (!b.s) sb_add(&b, "", 0);
    return b.s;
}

/* First column of the first row: 1 found (*out malloc'd, "" for NULL), 0 none, -1 error. */
int db_scalar(db_t *db, const char *sql, int n, const char **params, char **out)
{
    SQLHSTMT st = db_exec(db, sql, n, params);
    if (out) *out = NULL;
    if (!st) return -1;
    int rc = 0;
    if (SQL_SUCCEEDED(SQLFetch(st))) {
        rc = 1;
        char *v = db_col(st, 1);
        if (out) *out = v ? v : strdup("");
        else free(v);
    }
    SQLFreeHandle(SQL_HANDLE_STMT, st);
    return rc;
}

/* ---- segments ---- */

/* The storage place new files go to: its LO_ID and local path, and the first segment to try. */
static int write_place(db_t *db, int *lo_id, char **path, int *first_seg)
{
    char *win = NULL, *v = NULL;
    if (db_scalar(db, "SELECT CHAR_WERT FROM SYSPARA_ WHERE NAME='SYSAKTLOPATH'", 0, NULL, &win) != 1 || !*win) {
        free(win);
        return -1;
    }
    const char *p1[] = { win };
    int rc = db_scalar(db, "SELECT LO_ID FROM SYS_LAGERORTE WHERE PATH=?", 1, p1, &v);
    if (rc != 1 || !*v) { free(win); free(v); return -1; }
    *lo_id = atoi(v);
    free(v);
    *first_seg = 1;
    if (db_scalar(db, "SELECT INT_WERT FROM SYSPARA_ WHERE NAME='SYS_ARC_BASE_SEG'", 0, NULL, &v) == 1 && atoi(v) > 0)
        *first_seg = atoi(v);
    free(v);
    *path = arc_path(win);
    free(win);
    arc_mkdirs(*path);
    return 0;
}

static void seg_file(char *out, size_t size, const char *dir, int seg)
{
    snprintf(out, size, "%s/UA%06d.SEG", dir, seg);
}

/* Appends one record to the first segment from first_seg on that has room; seg/offs tell where. */
int seg_append(const char *dir, int first_seg, const char *name, const unsigned char *data, size_t len,
               const unsigned char md5raw[16], int *seg, int64_t *offs)
{
    uint32_t nlen = (uint32_t)strlen(name);
    size_t head = REC_HEAD + nlen;
    unsigned char *h = malloc(head);
    if (!h) return -1;
    memcpy(h, REC_MAGIC, 8);
    for (int i = 0; i < 8; i++) h[8 + i] = (unsigned char)((uint64_t)len >> (8 * i));
    for (int i = 0; i < 4; i++) h[16 + i] = (unsigned char)(nlen >> (8 * i));
    memcpy(h + 20, md5raw, 16);
    memcpy(h + REC_HEAD, name, nlen);
    int64_t rec = (int64_t)(head + len);
    for (int n = first_seg; n < 1000000; n++) {
        char path[4096];
        struct stat st;
        seg_file(path, sizeof path, dir, n);
        if (stat(path, &st) == 0 && !(st.st_mode & 0222))
            continue;
        int fd = open(path, O_RDWR | O_CREAT | O_APPEND, 0666);
        if (fd < 0) { free(h); return -1; }
        if (flock(fd, LOCK_EX) != 0) { close(fd); free(h); return -1; }
        off_t size = lseek(fd, 0, SEEK_END);
        if (size > 0 && size + rec > SEG_FULL) {
            if (size >= SEG_FULL && fstat(fd, &st) == 0) fchmod(fd, st.st_mode & ~0222);
            flock(fd, LOCK_UN);
            close(fd);
            continue;
        }
        int ok = write(fd, h, head) == (ssize_t)head;
        size_t w = 0;
        while (ok && w < len) {
            ssize_t k = write(fd, data + w, len - w);
            if (k <= 0) ok = 0; else w += (size_t)k;
        }
        if (ok) ok = fdatasync(fd) == 0;
        if (!ok && ftruncate(fd, size) != 0) ok = 0;
        if (ok && size + rec >= SEG_FULL && fstat(fd, &st) == 0) fchmod(fd, st.st_mode & ~0222);
        flock(fd, LOCK_UN);
        close(fd);
        free(h);
        if (!ok) return -1;
        *seg = n;
        *offs = size;
        return 0;
    }
    free(h);
    return -1;
}

/* Reads the record at offs of segment seg in dir; checks magic and MD5. */
static unsigned char *seg_read(const char *dir, int seg, int64_t offs, size_t *len)
{
    char path[4096];
    unsigned char h[REC_HEAD];
    seg_file(path, sizeof path, dir, seg);
    int fd = open(path, O_RDONLY);
    if (fd < 0) return NULL;
    flock(fd, LOCK_SH);
    unsigned char *data = NULL;
    if (pread(fd, h, REC_HEAD, offs) == REC_HEAD && memcmp(h, REC_MAGIC, 8) == 0) {
        uint64_t n = 0;
        uint32_t nlen = 0;
        for (int i = 7; i >= 0; i--) n = (n << 8) | h[8 + i];
        for (int i = 3; i >= 0; i--) nlen = (nlen << 8) | h[16 + i];
        data = malloc(n + 1);
        if (data && pread(fd, data, n, offs + REC_HEAD + nlen) == (ssize_t)n) {
            unsigned char raw[16];
            char hex[33];
            arc_md5_hex(data, n, hex, raw);
            if (memcmp(raw, h + 20, 16) == 0) *len = n;
            else { free(data); data = NULL; }
        } else {
            free(data);
            data = NULL;
        }
    }
    flock(fd, LOCK_UN);
    close(fd);
    return data;
}

/* Stores the file at local path src as file kind art of page seite of heft_id; md5hex gets its
 * MD5. */
int arc_store_file(db_t *db, const char *heft_id, int seite, int art, const char *src, const char *name,
                   const char *aro, char md5hex[33])
{
    int lo_id, first, seg;
    int64_t offs;
    char *dir = NULL;
    size_t len;
    unsigned char raw[16];
    unsigned char *data = arc_read_file(src, &len);
    if (!data) return -1;
    arc_md5_hex(data, len, md5hex, raw);
    int rc = -1;
    if (write_place(db, &lo_id, &dir, &first) == 0 &&
        seg_append(dir, first, name, data, len, raw, &seg, &offs) == 0) {
        char s_seite[16], s_art[16], s_lo[16], s_seg[16], s_offs[32];
        snprintf(s_seite, sizeof s_seite, "%d", seite);
        snprintf(s_art, sizeof s_art, "%d", art);
        snprintf(s_lo, sizeof s_lo, "%d", lo_id);
        snprintf(s_seg, sizeof s_seg, "%d", seg);
        snprintf(s_offs, sizeof s_offs, "%lld", (long long)offs);
        const char *p[] = { heft_id, s_seite, s_art, name, md5hex, s_lo, s_seg, s_offs, aro };
        rc = db_run(db, "INSERT INTO SYS_DOKUMENTE (HEFT_ID, SEITE, ART, DATEINAME, MD5, VERSION, LO_ID, SEG, OFFS, ARO)"
                        " VALUES (?, ?, ?, ?, ?, 1, ?, ?, ?, ?)", 9, p);
    }
    free(dir);
    free(data);
    return rc;
}

/* ---- the Heftung being built ---- */

typedef struct { char *f[4]; } page_t;   /* page, text, thumbnail, annotation */
static const int page_art[4] = { 0, 1, 3, 4 };

struct heft {
    int64_t id;
    char *aro, *name;
    page_t *pages;
    int npages, pcap;
    char **fn, **fv;
    int nf, fcap;
    struct heft *next;
};

static pthread_mutex_t reg_lock = PTHREAD_MUTEX_INITIALIZER;
static heft_t *heftungen;
static int64_t next_handle = 1;

heft_t *arc_heft(int64_t h)
{
    pthread_mutex_lock(&reg_lock);
    heft_t *f = heftungen;
    while (f && f->id != h) f = f->next;
    pthread_mutex_unlock(&reg_lock);
    return f;
}

int64_t arcCreateHeftung2(const char *szARO, const char *sHeftName)
{
    heft_t *f = calloc(1, sizeof *f);
    if (!f) return 0;
    f->aro = strdup(szARO ? szARO : "");
    f->name = strdup(sHeftName ? sHeftName : "");
    pthread_mutex_lock(&reg_lock);
    f->id = next_handle++;
    f->next = heftungen;
    heftungen = f;
    pthread_mutex_unlock(&reg_lock);
    return f->id;
}

static char *dup_or_null(const char *s) { return (s && *s) ? strdup(s) : NULL; }

/* Keeps the paths only: the caller deletes its files after arcArchiviere. */
int arcAddPage(int64_t h, const char *szDokPath, const char *szTxtPath, const char *szThmbPath, const char *szAnnoPath)
{
    heft_t *f = arc_heft(h);
    if (!f) return -1;
    if (f->npages == f->pcap) {
        int cap = f->pcap ? f->pcap * 2 : 8;
        page_t *np = realloc(f->pages, (size_t)cap * sizeof *np);
        if (!np) return -1;
        f->pages = np;
        f->pcap = cap;
    }
    page_t *p = &f->pages[f->npages++];
    p->f[0] = dup_or_null(szDokPath);
    p->f[1] = dup_or_null(szTxtPath);
    p->f[2] = dup_or_null(szThmbPath);
    p->f[3] = dup_or_null(szAnnoPath);
    return f->npages;
}

int arcAddFieldInfo(int64_t h, const char *szFieldName, const char *szFieldValue)
{
    heft_t *f = arc_heft(h);
    if (!f || !szFieldName || !*szFieldName) return -1;
    for (int i = 0; i < f->nf; i++)
        if (strcmp(f->fn[i], szFieldName) == 0) {
            free(f->fv[i]);
            f->fv[i] = strdup(szFieldValue ? szFieldValue : "");
            return 1;
        }
    if (f->nf == f->fcap) {
        int cap = f->fcap ? f->fcap * 2 : 16;
        char **a = realloc(f->fn, (size_t)cap * sizeof *a), **b;
        if (!a) return -1;
        f->fn = a;
        if (!(b = realloc(f->fv, (size_t)cap * sizeof *b))) return -1;
        f->fv = b;
        f->fcap = cap;
    }
    f->fn[f->nf] = strdup(szFieldName);
    f->fv[f->nf++] = strdup(szFieldValue ? szFieldValue : "");
    return 1;
}

/* Replaces the pages of the Heftung by one page (arcToPDF). */
void arc_heft_set_single_page(heft_t *f, const char *dok, const char *txt)
{
    for (int i = 0; i < f->npages; i++)
        for (int k = 0; k < 4; k++) free(f->pages[i].f[k]);
    f->npages = 0;
    arcAddPage(f->id, dok, txt, NULL, NULL);
}

int arc_heft_pages(heft_t *f) { return f->npages; }
const char *arc_heft_page(heft_t *f, int i, int kind) { return f->pages[i].f[kind]; }

int arcReleaseHeftung(int64_t h)
{
    pthread_mutex_lock(&reg_lock);
    heft_t **pp = &heftungen;
    while (*pp && (*pp)->id != h) pp = &(*pp)->next;
    heft_t *f = *pp;
    if (f) *pp = f->next;
    pthread_mutex_unlock(&reg_lock);
    if (!f) return -1;
    for (int i = 0; i < f->npages; i++)
        for (int k = 0; k < 4; k++) free(f->pages[i].f[k]);
    for (int i = 0; i < f->nf; i++) { free(f->fn[i]); free(f->fv[i]); }
    free(f->pages); free(f->fn); free(f->fv); free(f->aro); free(f->name); free(f);
    return 0;
}

/* ---- archiving ---- */

/* Columns the store sets itself; index fields of these names are not written over them. */
static int system_column(const char *c)
{
    static const char *sys[] = { "UID_THIS", "UID_HEFT", "UID_BASE", "UID_PARENT", "CHILD_COUNT", "ARO",
        "A_NAME", "A_DATUM", "A_ZEIT", "SYS_USER", "VOLLTEXT", "SEG", "OFFS", NULL };
    for (int i = 0; sys[i]; i++)
        if (strcmp(c, sys[i]) == 0) return 1;
    return 0;
}

typedef struct { char name[128]; int is_char; SQLULEN size; } column_t;

static int suchtab_columns(db_t *db, column_t **cols)
{
    SQLHSTMT st = db_exec(db, "SELECT * FROM SYS_SUCHTAB WHERE 1=0", 0, NULL);
    SQLSMALLINT n = 0;
    if (!st) return -1;
    SQLNumResultCols(st, &n);
    *cols = calloc(n ? (size_t)n : 1, sizeof **cols);
    for (int i = 0; *cols && i < n; i++) {
        SQLSMALLINT nl, type, dec, nul;
        column_t *c = &(*cols)[i];
        SQLDescribeCol(st, (SQLUSMALLINT)(i + 1), (SQLCHAR *)c->name, sizeof c->name, &nl, &type, &c->size, &dec, &nul);
        for (char *k = c->name; *k; k++) *k = (char)toupper((unsigned char)*k);
        c->is_char = type == SQL_CHAR || type == SQL_VARCHAR || type == SQL_LONGVARCHAR ||
                     type == SQL_WCHAR || type == SQL_WVARCHAR || type == SQL_WLONGVARCHAR;
    }
    SQLFreeHandle(SQL_HANDLE_STMT, st);
    return *cols ? n : -1;
}

static void volltext_add(sb_t *b, const char *s, size_t n)
{
    for (size_t i = 0; i < n; i++) {
        if (s[i] == '\\') sb_add(b, "\\\\", 2);
        else if (s[i] == '\'') sb_add(b, "_", 1);
        else sb_add(b, s + i, 1);
    }
}

/* The page text part of VOLLTEXT as the full-text service writes it (Imports_ArcDoc.cs): the
 * lines of each page's text, up to the S2D marker, with '\' doubled and '\'' as '_', each
 * followed by "°°", then ":::END_PAGE:::". */
static void volltext_pages(sb_t *b, heft_t *f)
{
    for (int i = 0; i < f->npages; i++) {
        if (!f->pages[i].f[0] || !f->pages[i].f[1]) continue;
        char *p = arc_path(f->pages[i].f[1]);
        size_t len;
        unsigned char *raw = p ? arc_read_file(p, &len) : NULL;
        free(p);
        if (!raw) continue;
        char *t = to_utf8(raw, len);
        free(raw);
        for (char *line = t; line && *line; ) {
            char *e = strchr(line, '\n');
            size_t n = e ? (size_t)(e - line) : strlen(line);
            if (n && line[n - 1] == '\r') n--;
            if (memmem(line, n, ":::::~~~~~S2D~~~~~:::::", 23)) break;
            if (n) { volltext_add(b, line, n); sb_str(b, "\xC2\xB0\xC2\xB0"); }
            line = e ? e + 1 : NULL;
        }
        free(t);
        sb_str(b, ":::END_PAGE:::");
    }
}

static const char *field_value(heft_t *f, const char *column)
{
    char c[256];
    const char *v = NULL;
    for (int i = 0; i < f->nf; i++) {
        arc_column_name(f->fn[i], c, sizeof c);
        if (strcmp(c, column) == 0) v = f->fv[i];
    }
    return v;
}

static char *truncated(const char *v, const column_t *c)
{
    if (!c->is_char || !c->size || u16len(v, strlen(v)) <= (int)c->size)
        return strdup(v);
    return strndup(v, u16prefix(v, (int)c->size));
}

static int archive(int64_t h, const char *docUID, const char *parentUID, char *szNewDocUID, const char *szUser)
{
    heft_t *f = arc_heft(h);
    char uid[80] = "", parent[80] = "", base[80] = "", heft[80] = "";
    char *v1 = NULL, *v2 = NULL;
    db_t db;
    int rc = -2;

    if (docUID && *docUID && strlen(docUID) <= 64) snprintf(uid, sizeof uid, "%s", docUID);
    if (!f || db_open(&db) != 0) {
        if (szNewDocUID) strcpy(szNewDocUID, uid);
        return -2;
    }
    SQLHSTMT st;
    const char *sel = "SELECT UID_BASE, UID_HEFT FROM SYS_SUCHTAB WHERE UID_THIS=?";
    /* the parent: the one named, or, when the wanted UID is taken, that document (a new
     * version of a document shown in the viewer) */
    if (parentUID && *parentUID) {
        const char *p[] = { parentUID };
        if (strlen(parentUID) > 64 || !(st = db_exec(&db, sel, 1, p))) { rc = -5; goto out; }
        if (SQL_SUCCEEDED(SQLFetch(st))) { v1 = db_col(st, 1); v2 = db_col(st, 2); }
        SQLFreeHandle(SQL_HANDLE_STMT, st);
        if (!v1) { rc = -5; goto out; }
        snprintf(parent, sizeof parent, "%s", parentUID);
    }
    if (*uid) {
        const char *p[] = { uid };
        if (!(st = db_exec(&db, sel, 1, p))) goto out;
        int taken = SQL_SUCCEEDED(SQLFetch(st));
        if (taken && !*parent) {
            v1 = db_col(st, 1);
            v2 = db_col(st, 2);
            snprintf(parent, sizeof parent, "%s", uid);
        }
        SQLFreeHandle(SQL_HANDLE_STMT, st);
        if (taken) uid[0] = 0;
    }
    while (!*uid) {
        arc_new_uid(uid);
        const char *p[] = { uid };
        int r = db_scalar(&db, "SELECT UID_THIS FROM SYS_SUCHTAB WHERE UID_THIS=?", 1, p, NULL);
        if (r < 0) goto out;
        if (r == 1) uid[0] = 0;
    }
    snprintf(base, sizeof base, "%s", *parent && v1 && *v1 ? v1 : uid);

    int stored = 0;
    for (int i = 0; i < f->npages; i++)
        if (f->pages[i].f[0]) {
            for (int k = 0; k < 4; k++) {
                char *p = arc_path(f->pages[i].f[k]);
                int ok = !f->pages[i].f[k] || (p && access(p, R_OK) == 0);
                free(p);
                if (!ok) { rc = -1; goto out; }
            }
            stored++;
        }
    /* an index-only version keeps its parent's files */
    snprintf(heft, sizeof heft, "%s", !stored && *parent && v2 && *v2 ? v2 : uid);

    db_autocommit(&db, 0);
    int seite = 0;
    for (int i = 0; i < f->npages; i++) {
        if (!f->pages[i].f[0]) continue;
        seite++;
        for (int k = 0; k < 4; k++) {
            if (!f->pages[i].f[k]) continue;
            char md5[33], *p = arc_path(f->pages[i].f[k]);
            int r = arc_store_file(&db, heft, seite, page_art[k], p, arc_basename(f->pages[i].f[k]), f->aro, md5);
            free(p);
            if (r != 0) goto rollback;
        }
    }

    /* the SYS_SUCHTAB row */
    column_t *cols = NULL;
    int ncols = suchtab_columns(&db, &cols);
    if (ncols < 0) goto rollback;
    char datum[16], zeit[8];
    time_t now = time(NULL);
    struct tm tm;
    localtime_r(&now, &tm);
    strftime(datum, sizeof datum, "%Y-%m-%d", &tm);
    strftime(zeit, sizeof zeit, "%H:%M", &tm);
    const char *name = *f->name ? f->name : field_value(f, "A_NAME");
    if (!name) name = "";

    sb_t vt = {0};
    volltext_pages(&vt, f);
    sb_str(&vt, "IDX:::IDX");
    const char *fixed[] = { datum, name, zeit };
    for (int i = 0; i < 3; i++) { sb_str(&vt, " "); volltext_add(&vt, fixed[i], strlen(fixed[i])); }
    const char *pa[] = { f->aro };
    if ((st = db_exec(&db, "SELECT NAME FROM FELDER WHERE ARO=?", 1, pa))) {
        while (SQL_SUCCEEDED(SQLFetch(st))) {
            char *fname = db_col(st, 1), c[256];
            if (!fname) continue;
            arc_column_name(fname, c, sizeof c);
            if (strcmp(c, "VOLLTEXT") && strcmp(c, "A_DATUM") && strcmp(c, "A_NAME") && strcmp(c, "A_ZEIT")) {
                const char *v = field_value(f, c);
                sb_str(&vt, " ");
                if (v) volltext_add(&vt, v, strlen(v));
            }
            free(fname);
        }
        SQLFreeHandle(SQL_HANDLE_STMT, st);
    }
    sb_str(&vt, ":::FT_V1:::");

    sb_t sql = {0}, marks = {0};
    const char **vals = calloc((size_t)ncols + 11, sizeof *vals);
    char **owned = calloc((size_t)ncols + 1, sizeof *owned);
    int nv = 0, no = 0;
    if (!vals || !owned) { free(vals); free(owned); free(cols); free(vt.s); goto rollback; }
    const char *sysnames[] = { "UID_THIS", "UID_HEFT", "UID_BASE", "UID_PARENT", "CHILD_COUNT", "ARO", "A_NAME",
                               "A_DATUM", "A_ZEIT", "SYS_USER", "VOLLTEXT" };
    const char *sysvals[] = { uid, heft, base, *parent ? parent : NULL, "0", f->aro, name, datum, zeit,
                              szUser ? szUser : "", vt.s };
    sb_str(&sql, "INSERT INTO SYS_SUCHTAB (");
    for (int i = 0; i < 11; i++) {
        sb_str(&sql, i ? ", " : "");
        sb_str(&sql, sysnames[i]);
        sb_str(&marks, i ? ", ?" : "?");
        vals[nv++] = sysvals[i];
    }
    for (int i = 0; i < ncols; i++) {
        if (system_column(cols[i].name)) continue;
        const char *v = field_value(f, cols[i].name);
        if (!v) continue;
        sb_str(&sql, ", ");
        sb_str(&sql, cols[i].name);
        sb_str(&marks, ", ?");
        if (!*v && !cols[i].is_char) vals[nv++] = NULL;
        else vals[nv++] = owned[no++] = truncated(v, &cols[i]);
    }
    sb_str(&sql, ") VALUES (");
    sb_str(&sql, marks.s);
    sb_str(&sql, ")");
    int r = db_run(&db, sql.s, nv, vals);
    for (int i = 0; i < no; i++) free(owned[i]);
    free(vals); free(owned);
    free(sql.s); free(marks.s); free(vt.s); free(cols);
    if (r != 0) goto rollback;
    if (*parent) {
        const char *pp[] = { parent };
        if (db_run(&db, "UPDATE SYS_SUCHTAB SET CHILD_COUNT = CHILD_COUNT + 1 WHERE UID_THIS=?", 1, pp) != 0)
            goto rollback;
    }
    rc = db_end(&db, 1) == 0 ? 1 : -2;
    goto out;
rollback:
    db_end(&db, 0);
    rc = -2;
out:
    if (szNewDocUID) strcpy(szNewDocUID, uid);
    free(v1);
    free(v2);
    db_close(&db);
    return rc;
}

/* 1 archived; -1 a named file cannot be read; -5 the parent is not in the archive; -2 other
 * errors. szNewDocUID (255 characters) gets the UID the version is stored under: docUID when
 * it is free, else a new one (every return code, the callers copy it). */
int arcArchiviere(int64_t h, const char *docUID, const char *parentUID, char *szNewDocUID, const char *szUser,
                  int bShowError)
{
    (void)bShowError;
    return archive(h, docUID, parentUID, szNewDocUID, szUser);
}

/* No caller in the tree; SYS_SUCHTAB keeps no client number, so it archives as arcArchiviere. */
int arcArchiviereMandant(int64_t h, const char *docUID, const char *parentUID, char *szNewDocUID, const char *szUser,
                         int nMandnr)
{
    (void)nMandnr;
    return archive(h, docUID, parentUID, szNewDocUID, szUser);
}

/* ---- fetching ---- */

int v0GetMaxOutputPathLen(const char *szDokPath, const char *szTxtPath, const char *szThmbPath,
                          const char *szAnnoPath, const char *szIdxPath)
{
    const char *d[] = { szDokPath, szTxtPath, szThmbPath, szAnnoPath, szIdxPath };
    int max = 0;
    for (int i = 0; i < 5; i++)
        if (d[i] && *d[i]) {
            int n = u16len(d[i], strlen(d[i])) + 1;
            if (n > max) max = n;
        }
    return max;
}

/* The name a fetched file gets: the desktop callers (LoadDocPages) shorten a name to
 * name[0..247-len]~<page><ext> past 247 characters, the web viewer to name[0..249-dir]~<ext>. */
static char *out_name(const char *name, int seite, const char *dir, int pathlen, int web)
{
    int nlen = u16len(name, strlen(name));
    const char *ext = strrchr(name, '.');
    if (!ext || strchr(ext, '/') || strchr(ext, '\\')) ext = "";
    char buf[1024];
    if (!web && pathlen + nlen > 247 && 247 - pathlen > 15) {
        size_t k = u16prefix(name, 247 - pathlen);
        snprintf(buf, sizeof buf, "%.*s~%d%s", (int)k, name, seite, ext);
        return strdup(buf);
    }
    int dlen = u16len(dir, strlen(dir));
    if (web && dlen + nlen > 249 && 249 - dlen > 5) {
        size_t k = u16prefix(name, 249 - dlen);
        snprintf(buf, sizeof buf, "%.*s~%s", (int)k, name, ext);
        return strdup(buf);
    }
    return strdup(name);
}

typedef struct { int seite, art, seg; int64_t offs; char *name, *md5, *path; } row_t;

/* Writes the stored files of HEFT_ID uid (page nSeite, 0 = all) into the folders by kind; a
 * folder given as null/"" skips that kind. Writes thmb\Index.dat (the page files in order).
 * 0 all written; -1 database; -2 no such files; -3 a file could not be read or written. */
static int hole_dok(const char *uid, int nSeite, const char *dok, const char *txt, const char *thmb,
                    const char *anno, const char *idx, int web)
{
    const char *dirs[5] = { dok, txt, idx, thmb, anno };
    int pathlen = v0GetMaxOutputPathLen(dok, txt, thmb, anno, idx);
    db_t db;
    if (!uid || db_open(&db) != 0) return -1;
    char s_seite[16];
    snprintf(s_seite, sizeof s_seite, "%d", nSeite);
    const char *p[] = { uid, s_seite };
    SQLHSTMT st = db_exec(&db, nSeite > 0
        ? "SELECT d.SEITE, d.ART, d.DATEINAME, d.MD5, d.SEG, d.OFFS, l.PATH FROM SYS_DOKUMENTE d"
          " LEFT JOIN SYS_LAGERORTE l ON l.LO_ID = d.LO_ID WHERE d.HEFT_ID=? AND d.SEITE=? ORDER BY d.SEITE, d.ART"
        : "SELECT d.SEITE, d.ART, d.DATEINAME, d.MD5, d.SEG, d.OFFS, l.PATH FROM SYS_DOKUMENTE d"
          " LEFT JOIN SYS_LAGERORTE l ON l.LO_ID = d.LO_ID WHERE d.HEFT_ID=? ORDER BY d.SEITE, d.ART",
        nSeite > 0 ? 2 : 1, p);
    if (!st) { db_close(&db); return -1; }
    row_t *rows = NULL;
    int n = 0, cap = 0;
    while (SQL_SUCCEEDED(SQLFetch(st))) {
        if (n == cap) {
            row_t *nr = realloc(rows, (size_t)(cap = cap ? cap * 2 : 16) * sizeof *nr);
            if (!nr) break;
            rows = nr;
        }
        row_t *r = &rows[n++];
        char *c;
        r->seite = (c = db_col(st, 1)) ? atoi(c) : 0; free(c);
        r->art = (c = db_col(st, 2)) ? atoi(c) : -1; free(c);
        r->name = db_col(st, 3);
        r->md5 = db_col(st, 4);
        r->seg = (c = db_col(st, 5)) ? atoi(c) : 0; free(c);
        r->offs = (c = db_col(st, 6)) ? atoll(c) : 0; free(c);
        r->path = db_col(st, 7);
    }
    SQLFreeHandle(SQL_HANDLE_STMT, st);
    db_close(&db);

    int rc = n ? 0 : -2;
    sb_t index = {0};
    for (int i = 0; i < n; i++) {
        row_t *r = &rows[i];
        const char *dir = r->art >= 0 && r->art < 5 ? dirs[r->art] : NULL;
        if (dir && *dir && r->name) {
            char *name = out_name(r->name, r->seite, dir, pathlen, web);
            char *local = arc_path(dir), *segdir = arc_path(r->path ? r->path : "");
            size_t len = 0;
            unsigned char *data = segdir ? seg_read(segdir, r->seg, r->offs, &len) : NULL;
            sb_t target = {0};
            if (local) { arc_mkdirs(local); sb_str(&target, local); sb_str(&target, "/"); sb_str(&target, name); }
            if (!data || !local || arc_write_file(target.s, data, len) != 0) rc = -3;
            if (r->art == 0) { sb_str(&index, name); sb_str(&index, "\r\n"); }
            free(target.s); free(data); free(local); free(segdir); free(name);
        }
        free(r->name); free(r->md5); free(r->path);
    }
    free(rows);
    if (thmb && *thmb) {
        char *local = arc_path(thmb);
        sb_t target = {0};
        if (local) {
            arc_mkdirs(local);
            sb_str(&target, local);
            sb_str(&target, "/Index.dat");
            if (arc_write_file(target.s, index.s ? index.s : "", index.n) != 0) rc = -3;
        }
        free(target.s);
        free(local);
    }
    free(index.s);
    return rc;
}

int v0HoleDok(const char *szUID, int nSeite, const char *szDokPath, const char *szTxtPath, const char *szThmbPath,
              const char *szAnnoPath, const char *szIdxPath)
{
    return hole_dok(szUID, nSeite, szDokPath, szTxtPath, szThmbPath, szAnnoPath, szIdxPath, 0);
}

/* The web viewer's call (ArcPageUnionAccessor) and the full-text service's, which lists the
 * folder: names as the web viewer shortens them. */
int v0HoleDokSilent(const char *szUID, int nSeite, const char *szDokPath, const char *szTxtPath, const char *szThmbPath,
                    const char *szAnnoPath, const char *szIdxPath, int bSilence)
{
    (void)bSilence;
    return hole_dok(szUID, nSeite, szDokPath, szTxtPath, szThmbPath, szAnnoPath, szIdxPath, 1);
}

int v0HoleDokSilentOnce(const char *szUID, int nSeite, const char *szDokPath, const char *szTxtPath,
                        const char *szThmbPath, const char *szAnnoPath, const char *szIdxPath, int bSilence)
{
    (void)bSilence;
    return hole_dok(szUID, nSeite, szDokPath, szTxtPath, szThmbPath, szAnnoPath, szIdxPath, 0);
}

/* A fetch session of the full-text service: each fetch opens its own connection, so there is
 * nothing to hold. */
int OPEN_arcHoleDok(void) { return 0; }
int CLOSE_arcHoleDok(void) { return 0; }

/* Adds or replaces the full-text file (ART 1) of page nSeite (counted from 0, as the caller
 * counts) of HEFT_ID strUIDHeft. 0 done; -1 database; -2 no such page; -3 file. */
int CPP_AddExistingVt2ArcPage(const char *strUIDHeft, int nSeite, const char *sFileNameVT)
{
    db_t db;
    char s_seite[16], md5[33], *aro = NULL;
    if (!strUIDHeft || !sFileNameVT || db_open(&db) != 0) return -1;
    snprintf(s_seite, sizeof s_seite, "%d", nSeite + 1);
    const char *p[] = { strUIDHeft, s_seite };
    int rc = db_scalar(&db, "SELECT ARO FROM SYS_DOKUMENTE WHERE HEFT_ID=? AND SEITE=? AND ART=0", 2, p, &aro);
    if (rc != 1) { db_close(&db); return rc == 0 ? -2 : -1; }
    char *local = arc_path(sFileNameVT);
    db_autocommit(&db, 0);
    rc = db_run(&db, "DELETE FROM SYS_DOKUMENTE WHERE HEFT_ID=? AND SEITE=? AND ART=1", 2, p) == 0 && local &&
         arc_store_file(&db, strUIDHeft, nSeite + 1, 1, local, arc_basename(sFileNameVT), aro, md5) == 0 ? 0 : -3;
    db_end(&db, rc == 0);
    free(local);
    free(aro);
    db_close(&db);
    return rc;
}

/* The empty index file (.ix2) of a page of folder szARO: the layout of UADocIndex.Save2Ix2 with
 * the folder's fields and no values. 0 written, -1 not. */
int64_t arcCreateIndexZero(const char *szARO, const char *szIdxFileName)
{
    db_t db;
    sb_t b = {0};
    sb_str(&b, "[INDEX]\r\nARO=");
    sb_str(&b, szARO ? szARO : "");
    sb_str(&b, "\r\nUID=\r\nUID_PARENT=\r\nA_DATUM=\r\nA_NAME=\r\nA_ZEIT=\r\n");
    if (db_open(&db) == 0) {
        const char *p[] = { szARO ? szARO : "" };
        SQLHSTMT st = db_exec(&db, "SELECT NAME FROM FELDER WHERE ARO=?", 1, p);
        while (st && SQL_SUCCEEDED(SQLFetch(st))) {
            char *n = db_col(st, 1), c[256];
            if (n) {
                arc_column_name(n, c, sizeof c);
                if (strcmp(c, "VOLLTEXT") && strcmp(c, "A_DATUM") && strcmp(c, "A_NAME") && strcmp(c, "A_ZEIT")) {
                    sb_str(&b, n);
                    sb_str(&b, "=\r\n");
                }
            }
            free(n);
        }
        if (st) SQLFreeHandle(SQL_HANDLE_STMT, st);
        db_close(&db);
    }
    char *local = arc_path(szIdxFileName), *slash = local ? strrchr(local, '/') : NULL;
    if (slash && slash != local) { *slash = 0; arc_mkdirs(local); *slash = '/'; }
    int rc = local ? arc_write_file(local, b.s, b.n) : -1;
    free(local);
    free(b.s);
    return rc;
}

/* MD5 of a file as lower-case hex (as CHelpers.ComputeHash); "" when it cannot be read. The
 * caller's marshaller frees the string. */
char *ChecksumMD5File(const char *szFilename)
{
    char *p = arc_path(szFilename), hex[33] = "";
    size_t len;
    unsigned char *data = p ? arc_read_file(p, &len) : NULL;
    if (data) arc_md5_hex(data, len, hex, NULL);
    free(data);
    free(p);
    return strdup(hex);
}
