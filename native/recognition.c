/* Plain stand-ins for the recognition and learning functions of commonVALLERA.dll, whose logic
 * the tree does not hold (built into libcommonVALLERA.so). Each answers as it would when nothing
 * was recognised or found, so that the C# rules after the call still run:
 *   AutoReadRechnungen50, AutoReadLieferscheine (invoice / delivery-note recognition, 047
 *       CRechAnalyse): 0, nothing recognised; the capture index stays as it was and the C# rule
 *       extraction runs after it.
 *   IFLearn, IFLearnExt (learning from an archived invoice, 047 Archive.BuildAndArchive.cs): 0, nothing learnt.
 *   AnalyseKVK08CPP, AnalyseKVK14CPP (the patient box of a health-card referral form, 047
 *       OrdnerKVK/CCapUDDocument): 0; the buffers are left as they came, so the fields stay empty
 *       for manual entry.
 *   CreateFolderKVK08CPP, CreateFolderKVK14CPP: -1, no folder made (the caller then finds none).
 *   QuickTextInfo (a dialog on a page's full text): shows nothing.
 *   ConvertMask2V4 (conversion of old capture masks): 0, nothing to convert.
 *   KonvAnn2XML (old binary annotation files to the XML form the viewer loads, 030 AnnoConverter):
 *       writes an annotation file without objects to the target and returns 0, so loading yields
 *       no annotations instead of failing on a missing file.
 *   GetAdataKontoWerteExt (account defaults from an outside accounting system's database, 005
 *       CAdata_Func): that database is not here; the buffers stay empty (callers keep their
 *       values) and -1 says the account was not found. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int AutoReadRechnungen50(int nGlbFibu, int nBuchungstextArt, const char *szBuchungstext, int bAdataAutoBeleg,
                         int bAdataEntkoppelt, int nSktoLen, int nGlbMandNr, int nBetriebNr,
                         const char *strEigeneUStID, const char *szEigeneIniDatei, const char *DEF_OCROUT,
                         const char *pUID, const char *pBC, const char *pPKonten, const char *szBP,
                         const char *szStapelID, const char *szMappenID, int nStart, int bAnalyseSingle,
                         int nRpAnalyse, int nGlbRegelBeleg_1, int nGlbRegelBeleg_2, int hndWnd,
                         const char *strFlags)
{
    (void)nGlbFibu; (void)nBuchungstextArt; (void)szBuchungstext; (void)bAdataAutoBeleg;
    (void)bAdataEntkoppelt; (void)nSktoLen; (void)nGlbMandNr; (void)nBetriebNr; (void)strEigeneUStID;
    (void)szEigeneIniDatei; (void)DEF_OCROUT; (void)pUID; (void)pBC; (void)pPKonten; (void)szBP;
    (void)szStapelID; (void)szMappenID; (void)nStart; (void)bAnalyseSingle; (void)nRpAnalyse;
    (void)nGlbRegelBeleg_1; (void)nGlbRegelBeleg_2; (void)hndWnd; (void)strFlags;
    return 0;
}

int AutoReadLieferscheine(int nGlbFibu, int nBuchungstextArt, const char *szBuchungstext, int bAdataAutoBeleg,
                          int bAdataEntkoppelt, int nSktoLen, int nGlbMandNr, int nBetriebNr,
                          const char *strEigeneUStID, const char *szEigeneIniDatei, const char *DEF_OCROUT,
                          const char *pUID, const char *pBC, const char *pPKonten, const char *szBP,
                          const char *szStapelID, const char *szMappenID, int nStart, int bAnalyseSingle,
                          int nRpAnalyse, int nGlbRegelBeleg_1, int nGlbRegelBeleg_2, int hndWnd)
{
    return AutoReadRechnungen50(nGlbFibu, nBuchungstextArt, szBuchungstext, bAdataAutoBeleg, bAdataEntkoppelt,
                                nSktoLen, nGlbMandNr, nBetriebNr, strEigeneUStID, szEigeneIniDatei, DEF_OCROUT,
                                pUID, pBC, pPKonten, szBP, szStapelID, szMappenID, nStart, bAnalyseSingle,
                                nRpAnalyse, nGlbRegelBeleg_1, nGlbRegelBeleg_2, hndWnd, NULL);
}

int IFLearn(const char *szUID, int nMandnr, int64_t nKontoNr, int nFibu, int nKanzlei, int nBetriebsNr, int nArt)
{
    (void)szUID; (void)nMandnr; (void)nKontoNr; (void)nFibu; (void)nKanzlei; (void)nBetriebsNr; (void)nArt;
    return 0;
}

int IFLearnExt(const char *szUnidesIni, const char *szUID, int nMandnr, int64_t nKontoNr, int nFibu, int nArt,
               int nKanzlei, int nBetriebsNr)
{
    (void)szUnidesIni;
    return IFLearn(szUID, nMandnr, nKontoNr, nFibu, nKanzlei, nBetriebsNr, nArt);
}

/* The caller passes the file name and then 17 (KVK08) or 22 (KVK14) buffer/size pairs; the
 * pairs are left untouched, so they are not named here (the caller removes its arguments). */
int AnalyseKVK08CPP(const char *szFileIn)
{
    (void)szFileIn;
    return 0;
}

int AnalyseKVK14CPP(const char *szFileIn)
{
    (void)szFileIn;
    return 0;
}

int CreateFolderKVK08CPP(const char *szKuerzel, const char *szUnidesIni)
{
    (void)szKuerzel; (void)szUnidesIni;
    return -1;
}

int CreateFolderKVK14CPP(const char *szKuerzel, const char *szUnidesIni)
{
    (void)szKuerzel; (void)szUnidesIni;
    return -1;
}

void QuickTextInfo(const char *sGlbUserIni)
{
    (void)sGlbUserIni;
}

int ConvertMask2V4(void)
{
    return 0;
}

int64_t KonvAnn2XML(void *hWnd, const char *szFilenameVon, const char *szFilenameBis)
{
    (void)hWnd; (void)szFilenameVon;
    if (!szFilenameBis || !*szFilenameBis)
        return -1;
    char *path = strdup(szFilenameBis);
    for (char *c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
    FILE *f = fopen(path, "w");
    free(path);
    if (!f)
        return -1;
    fputs("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<LTANN><Page><Block/></Page></LTANN>\n", f);
    return fclose(f) == 0 ? 0 : -1;
}

int GetAdataKontoWerteExt(int nSA, int64_t nKonto, char *sbMw1MwstKz, char *sbWKZ, char *sbBLZ, char *sbBankkonto,
                          char *sbZKZ, char *sbNT, char *sbSKTage, char *sbSKProzent, char *sbGKonto)
{
    (void)nSA; (void)nKonto; (void)sbMw1MwstKz; (void)sbWKZ; (void)sbBLZ; (void)sbBankkonto; (void)sbZKZ;
    (void)sbNT; (void)sbSKTage; (void)sbSKProzent; (void)sbGKonto;
    return -1;
}
