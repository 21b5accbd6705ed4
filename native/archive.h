/* Internal interface of the archive store of commonVALLERA (archive.c, arcpdf.c). */
#ifndef ARCHIVE_H
#define ARCHIVE_H
#include <stddef.h>
#include <stdint.h>
#include <sql.h>
#include <sqlext.h>

/* commonVALLERA.c */
int BuildDSN(char *out, int len);
char *getTMP(void);
const char *cvUserKuerzel(void);

typedef struct { char *s; size_t n, cap; } sb_t;
void sb_add(sb_t *b, const char *s, size_t n);
void sb_str(sb_t *b, const char *s);

char *arc_path(const char *win);
int arc_mkdirs(const char *dir);
const char *arc_basename(const char *path);
unsigned char *arc_read_file(const char *path, size_t *len);
int arc_write_file(const char *path, const void *data, size_t len);
void arc_md5_hex(const void *data, size_t len, char hex[33], unsigned char raw[16]);

typedef struct { SQLHENV env; SQLHDBC dbc; int open; } db_t;
int db_open(db_t *db);
void db_close(db_t *db);
SQLHSTMT db_exec(db_t *db, const char *sql, int n, const char **params);
int db_run(db_t *db, const char *sql, int n, const char **params);
int db_scalar(db_t *db, const char *sql, int n, const char **params, char **out);
char *db_col(SQLHSTMT st, int col);

typedef struct heft heft_t;
heft_t *arc_heft(int64_t h);
int arc_heft_pages(heft_t *f);
const char *arc_heft_page(heft_t *f, int i, int kind);   /* 0 page, 1 text, 2 thumbnail, 3 annotation */
void arc_heft_set_single_page(heft_t *f, const char *dok, const char *txt);

#endif
