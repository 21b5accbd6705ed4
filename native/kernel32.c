/* Stands in for the Windows kernel32 functions that the product DllImports from "kernel32" and
 * that Mono lacks on Linux: the ini-file calls GetPrivateProfileString, GetPrivateProfileInt,
 * WritePrivateProfileString, plus GetWindowsDirectory / GetSystemWindowsDirectory (where the
 * product looks for Unides.ini), and GetLocalTime / SetLocalTime (033 Helpers/SystemTime).
 *
 * Strings arrive as UTF-8 (Mono marshals string and StringBuilder as UTF-8 for the default
 * charset). File paths may carry Windows separators ('\'); they are read as '/'.
 * The "Windows directory" is $WINDIR when set, else /etc/unides. */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/time.h>
#include <time.h>

#define DEFAULT_WINDIR "/etc/unides"

static const char *windir(void)
{
    const char *w = getenv("WINDIR");
    return (w && *w) ? w : DEFAULT_WINDIR;
}

/* Windows semantics: a file name without a path lies in the Windows directory. */
static char *unix_path(const char *file)
{
    if (!file || !*file)
        return NULL;
    size_t n = strlen(file);
    int bare = strchr(file, '/') == NULL && strchr(file, '\\') == NULL;
    const char *dir = bare ? windir() : "";
    char *p = malloc(strlen(dir) + n + 2);
    if (!p)
        return NULL;
    if (bare)
        sprintf(p, "%s/%s", dir, file);
    else
        strcpy(p, file);
    for (char *c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

static char *read_all(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    if (!f)
        return NULL;
    size_t cap = 4096, n = 0;
    char *buf = malloc(cap);
    size_t r;
    while (buf && (r = fread(buf + n, 1, cap - n - 1, f)) > 0) {
        n += r;
        if (cap - n - 1 == 0) {
            char *nb = realloc(buf, cap *= 2);
            if (!nb) { free(buf); buf = NULL; }
            else buf = nb;
        }
    }
    fclose(f);
    if (!buf)
        return NULL;
    buf[n] = 0;
    if (len)
        *len = n;
    return buf;
}

static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b)) (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int eq_ci(const char *b, const char *e, const char *s)
{
    size_t n = (size_t)(e - b);
    return strlen(s) == n && strncasecmp(b, s, n) == 0;
}

/* One line of the file: kind 0 = other, 1 = [section], 2 = key=value. */
typedef struct { const char *b, *e; int kind; const char *nb, *ne, *vb, *ve; } line_t;

static const char *next_line(const char *p, line_t *l)
{
    if (!*p)
        return NULL;
    const char *e = strchr(p, '\n');
    const char *next = e ? e + 1 : p + strlen(p);
    if (!e) e = p + strlen(p);
    l->b = p; l->e = next; l->kind = 0;
    const char *b = p, *x = e;
    trim(&b, &x);
    if (b < x && *b == '[') {
        const char *c = memchr(b, ']', (size_t)(x - b));
        if (c) { l->kind = 1; l->nb = b + 1; l->ne = c; trim(&l->nb, &l->ne); }
    } else if (b < x && *b != ';' && *b != '#') {
        const char *q = memchr(b, '=', (size_t)(x - b));
        if (q) {
            l->kind = 2; l->nb = b; l->ne = q; trim(&l->nb, &l->ne);
            l->vb = q + 1; l->ve = x; trim(&l->vb, &l->ve);
            if (l->ve - l->vb >= 2 && (*l->vb == '"' || *l->vb == '\'') && l->ve[-1] == *l->vb) {
                l->vb++; l->ve--;
            }
        }
    }
    return next;
}

/* Copies a string list (names separated by NUL, ending with two NULs) as Windows does. */
static int put_list(char *out, int size, const char **items_b, const char **items_e, int count)
{
    if (size <= 0) return 0;
    if (size < 2) { out[0] = 0; return 0; }
    int pos = 0;
    for (int i = 0; i < count; i++) {
        int n = (int)(items_e[i] - items_b[i]);
        if (pos + n + 2 > size) {
            int k = size - 2 - pos;
            if (k > 0) { memcpy(out + pos, items_b[i], (size_t)k); pos += k; }
            out[pos] = 0; out[pos + 1] = 0;
            return size - 2;
        }
        memcpy(out + pos, items_b[i], (size_t)n);
        pos += n;
        out[pos++] = 0;
    }
    out[pos] = 0;
    return pos ? pos : 0;
}

static int put_str(char *out, int size, const char *b, const char *e)
{
    if (!out || size <= 0) return 0;
    int n = (int)(e - b);
    if (n > size - 1) n = size - 1;
    memcpy(out, b, (size_t)n);
    out[n] = 0;
    return n;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *out, int size, const char *file)
{
    char *path = unix_path(file);
    char *text = path ? read_all(path, NULL) : NULL;
    free(path);
    const char *db = def ? def : "", *de = db + strlen(db);
    while (de > db && isspace((unsigned char)de[-1])) de--;

    enum { MAXN = 1024 };
    const char *lb[MAXN], *le[MAXN];
    int count = 0, in = 0, found = 0, res = -1;
    line_t l;
    for (const char *p = text; p && (p = next_line(p, &l)) != NULL;) {
        if (l.kind == 1) {
            if (!section) { if (count < MAXN) { lb[count] = l.nb; le[count++] = l.ne; } }
            else in = eq_ci(l.nb, l.ne, section);
            if (in) found = 1;
        } else if (l.kind == 2 && in && section) {
            if (!key) { if (count < MAXN) { lb[count] = l.nb; le[count++] = l.ne; } }
            else if (eq_ci(l.nb, l.ne, key)) { res = put_str(out, size, l.vb, l.ve); break; }
        }
    }
    (void)found;
    if (!section || !key)
        res = put_list(out, size, lb, le, count);
    else if (res < 0)
        res = put_str(out, size, db, de);
    free(text);
    return res;
}

unsigned int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
    char buf[256];
    if (!section || !key)
        return (unsigned int)def;
    int n = GetPrivateProfileString(section, key, "\x01", buf, sizeof buf, file);
    if (n == 1 && buf[0] == '\x01')
        return (unsigned int)def;
    const char *s = buf;
    while (isspace((unsigned char)*s)) s++;
    long v = (s[0] == '0' && (s[1] == 'x' || s[1] == 'X')) ? strtol(s + 2, NULL, 16) : strtol(s, NULL, 10);
    return (unsigned int)v;
}

/* Returns non-zero on success (the C# side declares the result as long). A NULL key removes
 * the section, a NULL value removes the key; a new key goes to the end of its section. */
long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    if (!section)
        return 1; /* flush request: nothing is cached */
    char *path = unix_path(file);
    if (!path)
        return 0;
    size_t len = 0;
    char *text = read_all(path, &len);
    if (!text) { text = calloc(1, 1); len = 0; }
    size_t cap = len + strlen(section) + (key ? strlen(key) : 0) + (val ? strlen(val) : 0) + 16;
    char *out = malloc(cap);
    size_t o = 0;
    int in = 0, done = 0;
    line_t l;
#define EMIT(b, n) do { memcpy(out + o, (b), (n)); o += (n); } while (0)
#define EMIT_KEY() do { EMIT(key, strlen(key)); EMIT("=", 1); EMIT(val, strlen(val)); EMIT("\n", 1); done = 1; } while (0)
    for (const char *p = text; (p = next_line(p, &l)) != NULL;) {
        if (l.kind == 1) {
            if (in && !done && key && val) EMIT_KEY();
            in = eq_ci(l.nb, l.ne, section);
            if (in && !key) { done = 1; continue; }
        } else if (in && !key) {
            continue;
        } else if (in && l.kind == 2 && eq_ci(l.nb, l.ne, key)) {
            if (val && !done) EMIT_KEY();
            done = 1;
            continue;
        }
        EMIT(l.b, (size_t)(l.e - l.b));
        if (l.e[-1] != '\n') EMIT("\n", 1);
    }
    if (!done && key && val) {
        if (!in) { EMIT("[", 1); EMIT(section, strlen(section)); EMIT("]\n", 2); }
        EMIT_KEY();
    }
#undef EMIT_KEY
#undef EMIT
    long ok = 0;
    FILE *f = fopen(path, "wb");
    if (f) { ok = fwrite(out, 1, o, f) == o; ok = (fclose(f) == 0) && ok; }
    free(out); free(text); free(path);
    return ok;
}

static int put_dir(char *buf, int size, const char *d)
{
    int n = (int)strlen(d);
    if (!buf || size <= n) return n + 1; /* required size, as Windows reports it */
    memcpy(buf, d, (size_t)n + 1);
    return n;
}

int GetWindowsDirectory(char *buf, int size) { return put_dir(buf, size, windir()); }
int GetSystemWindowsDirectory(char *buf, int size) { return put_dir(buf, size, windir()); }

typedef struct { unsigned short y, mo, dow, d, h, mi, s, ms; } SYSTEMTIME;

void GetLocalTime(SYSTEMTIME *st)
{
    struct timeval tv; struct tm tm;
    gettimeofday(&tv, NULL);
    localtime_r(&tv.tv_sec, &tm);
    st->y = (unsigned short)(tm.tm_year + 1900); st->mo = (unsigned short)(tm.tm_mon + 1);
    st->dow = (unsigned short)tm.tm_wday; st->d = (unsigned short)tm.tm_mday;
    st->h = (unsigned short)tm.tm_hour; st->mi = (unsigned short)tm.tm_min;
    st->s = (unsigned short)tm.tm_sec; st->ms = (unsigned short)(tv.tv_usec / 1000);
}

int SetLocalTime(const SYSTEMTIME *st)
{
    struct tm tm = {0};
    tm.tm_year = st->y - 1900; tm.tm_mon = st->mo - 1; tm.tm_mday = st->d;
    tm.tm_hour = st->h; tm.tm_min = st->mi; tm.tm_sec = st->s; tm.tm_isdst = -1;
    struct timeval tv = { mktime(&tm), st->ms * 1000 };
    return settimeofday(&tv, NULL) == 0;
}
