/*
 * Wraps two native entry points of commonVALLERA.dll, one for invoices and one for delivery notes,
 * behind static methods that check their input first. Each wrapper rejects an empty or missing
 * directory and an empty uid with its own negative code before any native call. It then passes all
 * arguments through unchanged, except that the uid gets a terminating null. Any exception from the
 * native call is written to a file in the temp folder and becomes -4. Otherwise the native result
 * is returned as is. A small event-args class carrying a system id sits alongside.
 */
using System;
using System.Runtime.InteropServices;

namespace Dralalio.UACommonUD
{
    #region Event-Args, Handler

    public class FileItemChangedEventArgs
    {
        /// <summary>
        /// Backing field for SysId, which is set only by the constructor or the public setter.
        /// </summary>
        private string _sSysId;

        public string SysId
        {
            get { return _sSysId; }
            set { _sSysId = value; }
        }

        /// <summary>
        /// Only sSysId is stored.
        /// </summary>
        public FileItemChangedEventArgs(Dralalio.Common.PAGE_ACTION action, string sSysId)
        {
            _sSysId = sSysId;
        }
    }

    #endregion Event-Args, Handler

    class CRechAnalyse
    {
        #region AutoReadingRechnung50

        /// <summary>
        /// Strings are marshalled with the DllImport default character set, which is ANSI. Integers
        /// named with a b prefix are passed as int where the native side expects a flag. strFlags
        /// is the one parameter that AutoReadLieferscheine lacks.
        /// </summary>
        [DllImport("commonVALLERA.dll", EntryPoint = "AutoReadRechnungen50", CallingConvention = CallingConvention.StdCall)]
        internal extern static int AutoReadRechnungen50(int nGlbFibu, int nBuchungstextArt, string szBuchungstext, int bAdataAutoBeleg, int bAdataEntkoppelt,
                                         int nSktoLen, int nGlbMandNr, int nBetriebNr, string strEigeneUStID, string szEigeneIniDatei, string DEF_OCROUT,
                                         string pUID, string pBC, string pPKonten, string szBP, string szStapelID, string szMappenID, int nStart,
                                         int bAnalyseSingle, int nRpAnalyse, int nGlbRegelBeleg_1, int nGlbRegelBeleg_2, int hndWnd, string strFlags);

        /// <summary>
        /// Same parameter order as AutoReadRechnungen50 up to hndWnd, without strFlags.
        /// </summary>
        [DllImport("commonVALLERA.dll", EntryPoint = "AutoReadLieferscheine", CallingConvention = CallingConvention.StdCall)]
        internal extern static int AutoReadLieferscheine(int nGlbFibu, int nBuchungstextArt, string szBuchungstext, int bAdataAutoBeleg, int bAdataEntkoppelt,
                                         int nSktoLen, int nGlbMandNr, int nBetriebNr, string strEigeneUStID, string szEigeneIniDatei, string DEF_OCROUT,
                                         string pUID, string pBC, string pPKonten, string szBP, string szStapelID, string szMappenID, int nStart,
                                         int bAnalyseSingle, int nRpAnalyse, int nGlbRegelBeleg_1, int nGlbRegelBeleg_2, int hndWnd);

        #endregion AutoReadingRechnung50

        #region CRechAnalyse etc.
        /// <summary>
        /// The attribute lets the catch below receive corrupted-state exceptions, such as access
        /// violations inside the native code, on .NET Framework. Results: -1 empty sDir, -2 sDir
        /// not found, -3 empty sUid, -4 exception, otherwise the value AutoReadRechnungen50
        /// returns. sDir is passed as DEF_OCROUT.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        internal static int Analyse(int nGlbFibu, int nBuchungstextArt, string szBuchungstext, int bAdataAutoBeleg, int bAdataEntkoppelt,
                                  int nSktoLen, int nGlbMandNr, int nBetriebNr, string strEigeneUStID, string szEigeneIniDatei,
                                  string sDir, string sUid, string sBC, string sPKonten, string szBP, string szStapelID, string szMappenID, int nStart,
                                  int bAnalyseSingle, int nRpAnalyse, int nGlbRegelBeleg_1, int nGlbRegelBeleg_2, int hndWnd, string strFlags)
        {
            if (string.IsNullOrEmpty(sDir))
                return -1;

            if (!System.IO.Directory.Exists(sDir))
                return -2;

            if (string.IsNullOrEmpty(sUid))
                return -3;

            // Appends an explicit null character, so "A1" is passed as "A1\0".
            sUid += '\0';

            int res = 0;

            try
            {
                res = AutoReadRechnungen50(nGlbFibu, nBuchungstextArt, szBuchungstext, bAdataAutoBeleg, bAdataEntkoppelt,
                                         nSktoLen, nGlbMandNr, nBetriebNr, strEigeneUStID, szEigeneIniDatei, sDir,
                                         sUid,	sBC, sPKonten, szBP, szStapelID, szMappenID, nStart, bAnalyseSingle,
                                         nRpAnalyse, nGlbRegelBeleg_1, nGlbRegelBeleg_2, hndWnd, strFlags);
            }
            catch (Exception ex)
            {
                // WriteAllText replaces the file, so only the most recent exception text remains.
                string sLogPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CRechAnalyse_Exception.txt");
                System.IO.File.WriteAllText(sLogPath, ex.ToString());

                return -4;
            }

            return res;
        }

        /// <summary>
        /// Same checks, return codes and flow as Analyse, but it calls AutoReadLieferscheine,
        /// passes no strFlags, and logs to its own file.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        internal static int AnalyseLS(int nGlbFibu, int nBuchungstextArt, string szBuchungstext, int bAdataAutoBeleg, int bAdataEntkoppelt,
                                  int nSktoLen, int nGlbMandNr, int nBetriebNr, string strEigeneUStID, string szEigeneIniDatei,
                                  string sDir, string sUid, string sBC, string sPKonten, string szBP, string szStapelID, string szMappenID, int nStart,
                                  int bAnalyseSingle, int nRpAnalyse, int nGlbRegelBeleg_1, int nGlbRegelBeleg_2, int hndWnd)
        {
            if (string.IsNullOrEmpty(sDir))
                return -1;

            if (!System.IO.Directory.Exists(sDir))
                return -2;

            if (string.IsNullOrEmpty(sUid))
                return -3;

            // As in Analyse, the uid is passed with an explicit null appended.
            sUid += '\0';

            int res = 0;

            try
            {
                res = AutoReadLieferscheine(nGlbFibu, nBuchungstextArt, szBuchungstext, bAdataAutoBeleg, bAdataEntkoppelt,
                                         nSktoLen, nGlbMandNr, nBetriebNr, strEigeneUStID, szEigeneIniDatei, sDir,
                                         sUid, sBC, sPKonten, szBP, szStapelID, szMappenID, nStart, bAnalyseSingle,
                                         nRpAnalyse, nGlbRegelBeleg_1, nGlbRegelBeleg_2, hndWnd);
            }
            catch (Exception ex)
            {
                // Separate file name, so delivery-note failures do not overwrite the invoice log.
                string sLogPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CRechAnalyseLS_Exception.txt");
                System.IO.File.WriteAllText(sLogPath, ex.ToString());

                return -4;
            }

            return res;
        }

        #endregion
    }
}
