/* Stands in for the product's native library commonVALLERA.dll, which the tree does not hold.
 * Only the entry points of the start chain (system context, user context, mandant context and
 * the login dialog) are here, written from their callers:
 *   CSystemContextData: SetCommDirs, SetFibu, SetDSN, SetDBType, SetBetriebNr, SetWagoDSN,
 *                       SetAddLoginData;  CConnectionContext / L1_CConnectionContext: SetFibu,
 *                       SetDSN, SetDBType;  CUserContext: SetGlbUserKuerzel, SetGlbUserIni,
 *                       Set_DEF_TMP;  CMandantContextData: SetBetriebNr, SetCommMandNr,
 *                       SetCommKanzlei;  StartDlg2: BuildDSN;  ErfassungCtrlUltra/UCInputMask:
 *                       getTMP;  CMandantContext / UAInstance: CheckFactoryID;
 *                       CHelpers (for LicMan): ICCheck, GetPID.
 * The setters keep the values for the process (the native side of the product reads them
 * later); BuildDSN hands back the stored ODBC connect string; getTMP the temp folder.
 * CheckFactoryID, ICCheck and GetPID belong to the licence and stay in force: no producer id is
 * accepted (CheckFactoryID returns -1, which its callers turn into FACTORY_ID_ERROR /
 * INVALID_FACTORY_ID), no activation key is valid (ICCheck returns 0, LicMan accepts only 1),
 * and no installation PID is given out (GetPID leaves the buffer empty and returns -1).
 * Strings arrive as UTF-8 (Mono's default marshalling).
 * The archive functions of the library (arc*, v0*, ChecksumMD5File, ...) are in archive.c and
 * arcpdf.c. */
#include <stdlib.h>
#include <string.h>

enum { D_ROOT, D_TMP, D_MAKRO, D_INI, D_PROT, D_OCRIN, D_OCROUT, D_RDATA, D_DATA, D_THMB, D_IDX,
       D_ARC, D_COUNT };

static struct {
    char *dirs[D_COUNT];
    char *dsn, *wago_dsn, *add_user, *add_pwd, *user_kuerzel, *user_ini, *def_tmp;
    int fibu, db_type, betrieb_nr, mand_nr, kanzlei;
} g;

static void keep(char **slot, const char *v)
{
    free(*slot);
    *slot = v ? strdup(v) : NULL;
}

void SetCommDirs(const char *root, const char *tmp, const char *makro, const char *ini,
                 const char *prot, const char *ocrin, const char *ocrout, const char *rdata,
                 const char *data, const char *thmb, const char *idx, const char *arc)
{
    const char *v[D_COUNT] = { root, tmp, makro, ini, prot, ocrin, ocrout, rdata, data, thmb, idx, arc };
    for (int i = 0; i < D_COUNT; i++)
        keep(&g.dirs[i], v[i]);
}

void SetFibu(int n) { g.fibu = n; }
void SetDBType(int n) { g.db_type = n; }
void SetBetriebNr(int n) { g.betrieb_nr = n; }
void SetCommMandNr(int n) { g.mand_nr = n; }
void SetCommKanzlei(int n) { g.kanzlei = n; }
void SetDSN(const char *dsn) { keep(&g.dsn, dsn); }
void SetWagoDSN(const char *dsn) { keep(&g.wago_dsn, dsn); }
void SetGlbUserKuerzel(const char *k) { keep(&g.user_kuerzel, k); }
void SetGlbUserIni(const char *ini) { keep(&g.user_ini, ini); }
void Set_DEF_TMP(const char *dir) { keep(&g.def_tmp, dir); }

int SetAddLoginData(const char *user, const char *pwd)
{
    keep(&g.add_user, user);
    keep(&g.add_pwd, pwd);
    return 0;
}

/* Copies the connect string given to SetDSN into the caller's buffer; returns its length, or -1
 * when none was set or the buffer is too small. */
int BuildDSN(char *out, int len)
{
    if (!g.dsn || !out || len <= (int)strlen(g.dsn))
        return -1;
    strcpy(out, g.dsn);
    return (int)strlen(g.dsn);
}

/* The signed-in user's code, for the archive store (archive.c). */
const char *cvUserKuerzel(void) { return g.user_kuerzel ? g.user_kuerzel : ""; }

/* The caller's marshaller frees the returned string, so it is a fresh copy. */
char *getTMP(void)
{
    const char *t = g.def_tmp ? g.def_tmp : g.dirs[D_TMP];
    if (!t || !*t) {
        t = getenv("TMPDIR");
        if (!t || !*t) t = "/tmp";
    }
    return strdup(t);
}

int CheckFactoryID(const char *producer_id)
{
    (void)producer_id;
    return -1;
}

int ICCheck(const char *sn_key, const char *pid, const char *ic_key)
{
    (void)sn_key; (void)pid; (void)ic_key;
    return 0;
}

int GetPID(char *out)
{
    if (out)
        out[0] = 0;
    return -1;
}
