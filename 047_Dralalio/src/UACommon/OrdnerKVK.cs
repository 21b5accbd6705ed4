/*
 * Ensures that a user can reach a KVK folder: both create methods open the connection if needed,
 * make sure the "KVK Benutzer" group exists, call the native creator only when the folder's fixed
 * id is not found, grant the group rights only on that creation path, and then add the user to the
 * group. The Analyse declarations map native functions that take an input file name and fill
 * caller-supplied StringBuilder buffers.
 */
using System.Runtime.InteropServices;
using System.Text;
using UAManagement.Archiv;
using UAManagement;
using System.Data.Odbc;
using System.Data;
using System.Windows.Forms;
using UAManagement.FENSAREX;
using UAManagement.Context;
using Dralalio.Context;

namespace Dralalio.UACommon
{
    /// <summary>
    /// Creates the health-insurance card folders (KVK08, KVK14) through commonVALLERA.dll and gives the
    /// group "KVK Benutzer" access to them.
    /// </summary>
    public class OrdnerKVK : Ordner
    {

        /// <summary>
        /// Fixed folder ids used both to look the folders up and to grant the group rights.
        /// </summary>
        public const string sKVK14_ARO = "AUTO:ARZT:KVK14";
        public const string sKVK08_ARO = "AUTO:ARZT:KVK08";


        /// <summary>
        /// Without a CharSet, strings are marshaled as ANSI; the functions are resolved from
        /// commonVALLERA.dll at first call.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        public static extern int CreateFolderKVK14CPP(string szKuerzel, string szUnidesIni);

        [DllImport("commonVALLERA.dll")]
        public static extern int CreateFolderKVK08CPP(string szKuerzel, string szUnidesIni);

        /// <summary>
        /// Each StringBuilder is marshaled as a writable buffer the native code fills; create each
        /// with enough capacity before calling.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        public static extern int AnalyseKVK08CPP(string szFileIn,
            StringBuilder szUeberweisungsdatum, int nUeberweisungsdatum,
            StringBuilder szGebDatum, int nGebDatum,
            StringBuilder szKassenNr, int nKassenNr,
            StringBuilder szKassenName, int nKassenName,
            StringBuilder szName, int nName,
            StringBuilder szOrt, int nOrt,
            StringBuilder szPLZ, int nPLZ,
            StringBuilder szStatusErg, int nStatusErg,
            StringBuilder szStatus, int nStatus,
            StringBuilder szStrasse, int nStrasse,
            StringBuilder szVersNr, int nVersNr,
            StringBuilder szBetriebsstaettenNr, int nBetriebsstaettenNr,
            StringBuilder szArztNr, int nArztNr,
            StringBuilder szVKGueltig, int nVKGueltig,
            StringBuilder szVKNR, int nVKNR,
            StringBuilder szVorname, int nVorname,
            StringBuilder szVorlage, int nVorlage);



        /// <summary>
        /// Same pattern as AnalyseKVK08CPP, but its field list differs, adding for example WOP, DMP
        /// and ASV.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        public static extern int AnalyseKVK14CPP(string szFileIn,
            StringBuilder szUeberweisungsdatum, int nUeberweisungsdatum,
            StringBuilder szGebDatum, int nGebDatum,
            StringBuilder szKassenNr, int nKassenNr,
            StringBuilder szKassenName, int nKassenName,
            StringBuilder szName, int nName,
            StringBuilder szOrt, int nOrt,
            StringBuilder szPLZ, int nPLZ,
            StringBuilder szStrasse, int nStrasse,
            StringBuilder szVersNr, int nVersNr,
            StringBuilder szBetriebsstaettenNr, int nBetriebsstaettenNr,
            StringBuilder szArztNr, int nArztNr,
            StringBuilder szVKGueltig, int nVKGueltig,
            StringBuilder szWOP, int nWOP,
            StringBuilder szVorname, int nVorname,
            StringBuilder szLKZ, int nLKZ,
            StringBuilder szVA, int nVA,
            StringBuilder szBP, int nBP,
            StringBuilder szDMP, int nDMP,
            StringBuilder szASV, int nASV,
            StringBuilder szVorlage, int nVorlage);



        public static OrdnerInfo CreateKVK14Folder(string szKuerzel, string szUnidesIni, DBType dbType, OdbcConnection con)
        {
            OrdnerInfo ordner = null;
            GruppenInfo gruppe = null;

            // A closed connection is opened here and left open for the caller.
            if (con.State != ConnectionState.Open) con.Open();

            // A failed lookup, null or carrying Error, leads to creating the group as a system
            // group; Create's result is rechecked before use.
            gruppe = Gruppe.GetByName("KVK Benutzer", con, false);
            if (gruppe == null || gruppe.Error != null)
            {
                gruppe = Gruppe.Create("KVK Benutzer", "KVK Benutzer", null, con, GroupTypes.SystemGroup);
            }

            // An existing folder skips native creation and the rights grant.
            if ((ordner = GetById(sKVK14_ARO, con, true, false, false)) == null)
            {

                // The native return value is not read; the second lookup decides whether creation
                // worked.
                CreateFolderKVK14CPP(szKuerzel, szUnidesIni);
                ordner = GetById(sKVK14_ARO, con, true, false, false);

                // Standard-Gruppenrechte setzen
                if (ordner != null && gruppe != null && gruppe.Error == null)
                {
                    // Rights are granted only when this call created the folder, so an existing
                    // folder keeps its current rights.
                    Rechte.UpdateGruppenRechte("KVK Benutzer", new string[] { sKVK14_ARO }, true, null, null,  con);
                }
            }

            if (ordner != null && gruppe != null && gruppe.Error == null)
            {
                // Runs for existing and new folders alike, so each call enrolls szKuerzel in the
                // group.
                Gruppe.AddUser("KVK Benutzer", szKuerzel,  con);
            }

            // Null when the native call did not produce a folder with the KVK14 id.
            return ordner;
        }


        public static OrdnerInfo CreateKVK08Folder(string szKuerzel, string szUnidesIni, DBType dbType, OdbcConnection con)
        {
            OrdnerInfo ordner = null;
            GruppenInfo gruppe = null;

            // Same sequence as CreateKVK14Folder, using the KVK08 id and native creator.
            if (con.State != ConnectionState.Open) con.Open();



           gruppe = Gruppe.GetByName("KVK Benutzer", con, false);
            if (gruppe == null || gruppe.Error != null)
            {
                gruppe = Gruppe.Create("KVK Benutzer", "KVK Benutzer", null, con, GroupTypes.SystemGroup);
            }

            if ((ordner = GetById(sKVK08_ARO, con, true, false, false)) == null)
            {

                // As in the KVK14 case, success is judged by the lookup that follows, not the
                // return value.
                CreateFolderKVK08CPP(szKuerzel, szUnidesIni);
                ordner = GetById(sKVK08_ARO, con, true, false, false);
                // Standard-Gruppenrechte setzen
                if (ordner != null && gruppe != null && gruppe.Error == null)
                {
                    Rechte.UpdateGruppenRechte("KVK Benutzer", new string[] { sKVK08_ARO }, true, null, null,  con);
                }
            }

            if (ordner != null && gruppe != null && gruppe.Error == null)
            {
                Gruppe.AddUser("KVK Benutzer", szKuerzel,  con);
            }
           
           
           
            return ordner;
        }

    }
}
