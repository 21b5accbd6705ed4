/*
 * Finds or creates system batch rows in the SYS_STAPEL table over ODBC and wraps them as CStack
 * objects for a stack manager signed in as the system user "SU". Rows are looked up either by
 * module (ART=2 plus the module number) or by a caller-supplied company ID used directly as the
 * row ID. Each lookup inserts a 16-column row with fixed system values when nothing is found, so
 * the first call for a new module or company creates the row. The instance keeps the module lookup
 * result in a field, and the GetSystemStack variants catch every exception and return null
 * instead.
 */
using System;
using System.Data.OleDb;
using Dralalio.Context;
using System.Data.Odbc;
using UAManagement.Context;
using static UAManagement.Capture.Stapel;
using System.ServiceModel;
using Infragistics.Win.UltraWinListView;
using System.Xml.Serialization;
using common_cs;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// All GetSystemStack variants mark the stack they return as StackTypes.SYSTEM, matching the
    /// ART value the inserts write.
    /// </summary>
    public class CSystemStackManager : CStackManager
    {
        /// <summary>
        /// Cache of this manager's system batch ID for its module; empty means not yet resolved,
        /// and once set it is kept for the life of the instance.
        /// </summary>
        private string strSYSTEM_STACKGuid = string.Empty;

        /// <summary>
        /// Only this exact manufacturer ID builds the "SU" user. Any other ID yields null, and that
        /// null is handed to the base constructor.
        /// </summary>
        // The system user of a run that begins behind the licence gate: set only by the tests'
        // shared helper (tests/Shared/BehindTheGate.cs) with the context a successful sign-in would
        // have built. The programs leave it null: each manager signs the system user in below,
        // where the licence check decides.
        private static CUserContext _systemUserBehindTheGate;

        /// <summary>
        /// For the fixed system ID, a context supplied by the tests wins. Without one, a fresh
        /// context is built and signed in with LicenseModel.Model1.
        /// </summary>
        private static CUserContext GetSystemUser(CSystemContext SystemContext, string sHerstellerID)
        {
            CUserContext usrSysUser = null;
            if (sHerstellerID == "5973916284575656" && _systemUserBehindTheGate != null)
                return _systemUserBehindTheGate;
            if (sHerstellerID == "5973916284575656")
            {
                usrSysUser = new CUserContext();
                usrSysUser.Build(SystemContext, "5973916284575656", "SU", "", LicenseModel.Model1);
            }

            return usrSysUser;
        }

        /// <summary>
        /// GetSystemUser is evaluated as a base-constructor argument, so it runs before the base
        /// constructor; the third base argument is passed as null.
        /// </summary>
        public CSystemStackManager(CSystemContext SystemContext, string sHerstellerID, common_cs.UniarchModul Modul) :
            base(SystemContext, GetSystemUser(SystemContext, sHerstellerID), null, Modul)
        {
        } 

        public string GetSystemStackGuid()
        {

            // First stage: the static module lookup, which itself inserts a row when none matches.
            if (string.IsNullOrEmpty(strSYSTEM_STACKGuid)) strSYSTEM_STACKGuid = GetSystemStackGuid(SystemContext, Modul);
            
            // Second stage: runs only when the first stage still yields an empty string, and then
            // inserts a row with a new ID.
            if (string.IsNullOrEmpty(strSYSTEM_STACKGuid))
            {
                using (OdbcConnection oConn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    try
                    {
                        OdbcCommand i_oCmd = new OdbcCommand();
                        i_oCmd.Connection = oConn;
                        // ToString("N") gives 32 hex digits without hyphens, the same form the
                        // static module overload generates.
                        string sGuid = System.Guid.NewGuid().ToString("N");

                        // ODBC binds the ? markers by position, so the sixteen AddWithValue calls
                        // below must keep the exact column order. Their empty names play no part
                        // in binding.
                        i_oCmd.CommandText = "INSERT INTO SYS_STAPEL (ID, NAME, USER_ID, BESCHREIBUNG, MODUL, LO_ID, MANDNR, ART, BUPERIODE, ZUS_INFO1, ZUS_INFO2, ZUS_INFO3, ERSTELLT, ERSTELLER, KANZLEI, BETRIEBNR) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                        i_oCmd.Parameters.AddWithValue("", sGuid);
                        i_oCmd.Parameters.AddWithValue("", "SYSTEM");
                        i_oCmd.Parameters.AddWithValue("", "SU");
                        // Unlike the static overloads, this description carries no module suffix.
                        i_oCmd.Parameters.AddWithValue("", "SYSTEM_STAPEL");
                        i_oCmd.Parameters.AddWithValue("", (int)this.Modul);
                        i_oCmd.Parameters.AddWithValue("", (int)200000);
                        // Every insert in this class writes MANDNR -1 and writes 0 for both
                        // KANZLEI and BETRIEBNR.
                        i_oCmd.Parameters.AddWithValue("", -1);
                        i_oCmd.Parameters.AddWithValue("", (int)StackTypes.SYSTEM);
                        i_oCmd.Parameters.AddWithValue("", (int)0);
                        i_oCmd.Parameters.AddWithValue("", "");
                        i_oCmd.Parameters.AddWithValue("", "");
                        i_oCmd.Parameters.AddWithValue("", "");
                        i_oCmd.Parameters.AddWithValue("", DateTime.Now);
                        i_oCmd.Parameters.AddWithValue("", "SU");
                        i_oCmd.Parameters.AddWithValue("", 0);
                        i_oCmd.Parameters.AddWithValue("", 0);
                        i_oCmd.ExecuteNonQuery();

                        // Set only after ExecuteNonQuery succeeds, so a failed insert leaves the
                        // cache empty and the next call tries again.
                        strSYSTEM_STACKGuid = sGuid;
                    }
                    catch (Exception)
                    {
                        // Any failure, including an SQL error, reaches the caller as this one
                        // message; the caught exception is not attached as an inner exception.
                        throw new Exception("Es ist ein Problem beim Anlegen des Systemstapels aufgetreten!");
                    }
                }
            }

            return strSYSTEM_STACKGuid;
        }

        /// <summary>
        /// Treats sCompanyId itself as the batch ID: it looks for a row with that ID and inserts
        /// one under it when none exists. The inserted row always gets the module PoolAbleleger,
        /// whatever module the caller later uses.
        /// </summary>
        public static string GetWebSystemStackGuid(CSystemContext SystemContext, string sCompanyId)
        {
            common_cs.UniarchModul Modul = common_cs.UniarchModul.PoolAbleleger;

            OdbcConnection oConn = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD);
            oConn.Open();

            OdbcCommand oCmd = new OdbcCommand("SELECT ID FROM SYS_STAPEL WHERE ID = ?", oConn);
            oCmd.Parameters.AddWithValue("", sCompanyId);
            OdbcDataReader oReader = oCmd.ExecuteReader();

            string sGuid = string.Empty;

            // Only the first matching row is read.
            if (oReader.Read()) sGuid = oReader["ID"].ToString();
            oReader.Close();

            if(string.IsNullOrEmpty(sGuid))
            {


                string sNewGui = sCompanyId;
                // The SELECT command is reused for the insert, so its single parameter must be
                // cleared first. Otherwise it would sit ahead of the sixteen insert values and
                // shift every position by one.
                oCmd.Parameters.Clear();
                oCmd.CommandText = "INSERT INTO SYS_STAPEL (ID, NAME, USER_ID, BESCHREIBUNG, MODUL, LO_ID, MANDNR, ART, BUPERIODE, ZUS_INFO1, ZUS_INFO2, ZUS_INFO3, ERSTELLT, ERSTELLER, KANZLEI, BETRIEBNR) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                oCmd.Parameters.AddWithValue("", sNewGui);
                oCmd.Parameters.AddWithValue("", "SYSTEM");
                oCmd.Parameters.AddWithValue("", "SU");
                // Concatenating the enum gives its member name, for example
                // SYSTEM_STAPEL_PoolAbleleger.
                oCmd.Parameters.AddWithValue("", "SYSTEM_STAPEL_" + Modul);
                oCmd.Parameters.AddWithValue("", (int)Modul);
                oCmd.Parameters.AddWithValue("", (int)200000);
                oCmd.Parameters.AddWithValue("", -1);
                oCmd.Parameters.AddWithValue("", (int)StackTypes.SYSTEM);
                oCmd.Parameters.AddWithValue("", (int)0);
                oCmd.Parameters.AddWithValue("", "");
                oCmd.Parameters.AddWithValue("", "");
                oCmd.Parameters.AddWithValue("", "");
                oCmd.Parameters.AddWithValue("", DateTime.Now);
                oCmd.Parameters.AddWithValue("", "SU");
                oCmd.Parameters.AddWithValue("", 0);
                oCmd.Parameters.AddWithValue("", 0);
                oCmd.ExecuteNonQuery();

                sGuid = sNewGui;
            }

            oConn.Close();

            return sGuid;
        }

        /// <summary>
        /// Both context overloads only take ConnStrUD from their context type and forward it to the
        /// string overload.
        /// </summary>
        public static string GetSystemStackGuid(CBaseSystemContext baseContext, common_cs.UniarchModul Modul)
        {
            return GetSystemStackGuid(baseContext.ConContext.ConnStrUD,Modul);
        }
        public static string GetSystemStackGuid(CSystemContext sysContext , common_cs.UniarchModul Modul)
        {
            return GetSystemStackGuid(sysContext.Data.DBContext.ConnStrUD, Modul);
        }

        /// <summary>
        /// Looks up the batch by ART=2 and module, and inserts one if missing. The insert writes
        /// ART from StackTypes.SYSTEM, so both must stay the same number, or each call adds
        /// another row.
        /// </summary>
        public static string GetSystemStackGuid(string ConnStrUD, common_cs.UniarchModul Modul)
        {
            OdbcConnection oConn = new OdbcConnection(ConnStrUD);
            oConn.Open();

            // The module enters the SQL text as its integer value. For an enum value of 3 the
            // query ends in MODUL = 3.
            OdbcCommand oCmd = new OdbcCommand(string.Format("SELECT ID FROM SYS_STAPEL WHERE ART=2 AND MODUL = {0}", (int)Modul), oConn);
            OdbcDataReader oReader = oCmd.ExecuteReader();

            string sGuid = string.Empty;

            // If several rows match, whichever the database returns first is used, since the query
            // has no ORDER BY.
            if (oReader.Read()) sGuid = oReader["ID"].ToString();
            oReader.Close();


            if (string.IsNullOrEmpty(sGuid))
            {


                string sNewGui = System.Guid.NewGuid().ToString("N");
                // No Parameters.Clear is needed here, because the SELECT above put its value into
                // the text and added no parameter.
                oCmd.CommandText = "INSERT INTO SYS_STAPEL (ID, NAME, USER_ID, BESCHREIBUNG, MODUL, LO_ID, MANDNR, ART, BUPERIODE, ZUS_INFO1, ZUS_INFO2, ZUS_INFO3, ERSTELLT, ERSTELLER, KANZLEI, BETRIEBNR) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                oCmd.Parameters.AddWithValue("", sNewGui);
                oCmd.Parameters.AddWithValue("", "SYSTEM");
                oCmd.Parameters.AddWithValue("", "SU");
                oCmd.Parameters.AddWithValue("", "SYSTEM_STAPEL_" + Modul.ToString());
                oCmd.Parameters.AddWithValue("", (int)Modul);
                oCmd.Parameters.AddWithValue("", (int)200000);
                oCmd.Parameters.AddWithValue("", -1);
                oCmd.Parameters.AddWithValue("", (int)StackTypes.SYSTEM);
                oCmd.Parameters.AddWithValue("", (int)0);
                oCmd.Parameters.AddWithValue("", "");
                oCmd.Parameters.AddWithValue("", "");
                oCmd.Parameters.AddWithValue("", "");
                oCmd.Parameters.AddWithValue("", DateTime.Now);
                oCmd.Parameters.AddWithValue("", "SU");
                oCmd.Parameters.AddWithValue("", 0);
                oCmd.Parameters.AddWithValue("", 0);
                oCmd.ExecuteNonQuery();
                
                sGuid = sNewGui;
            }

            oConn.Close();

            return sGuid;
        }

        /// <summary>
        /// Builds the stack from the module lookup ID with the fixed name "SYSTEM" and an empty
        /// description, then reloads it. An exception in the lookup, the insert or Reload turns
        /// into a null result.
        /// </summary>
        public CStack GetSystemStack(CSystemContext SystemContext, common_cs.UniarchModul Modul)
        {
            CStack retVal = null;

            try
            {
                retVal = new CStack(GetSystemStackGuid(SystemContext, Modul), "SYSTEM", "", Modul, 200000, this);
                retVal.StackType = (UAManagement.Capture.Stapel.StackTypes)StackTypes.SYSTEM;
                retVal.Reload();
                    
            }
            catch (Exception)
            {
                retVal = null;
            }

            return retVal;

        }

        /// <summary>
        /// Goes through GetWebSystemStackGuid, so a missing row for gCompanyId is created first and
        /// the SELECT below then finds it. Name and description come from the row and the module
        /// from the parameter. The given usrContext and mandContext are attached, and Reload is not
        /// called.
        /// </summary>
        public CStack GetSystemStack(CSystemContext SystemContext, CUserContext usrContext, CMandantContext mandContext, string gCompanyId, common_cs.UniarchModul modul)
        {
            CStack retVal = null;

            try
            {
                string sGuid = GetWebSystemStackGuid(SystemContext, gCompanyId);

                OdbcConnection oConn = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD);
                oConn.Open();

                OdbcCommand oCmd = new OdbcCommand("SELECT * FROM SYS_STAPEL WHERE ID = ?", oConn);
                oCmd.Parameters.AddWithValue("", sGuid);
                OdbcDataReader oReader = oCmd.ExecuteReader();
                                
                // If the SELECT returns no row, retVal stays null.
                if (oReader.Read())
                {
                    retVal = new CStack(sGuid, oReader["NAME"].ToString(), oReader["BESCHREIBUNG"].ToString(), modul, 200000, this);
                    retVal.StackType = (UAManagement.Capture.Stapel.StackTypes)StackTypes.SYSTEM;
                    retVal.UserContext = usrContext;
                    retVal.MandantContext = mandContext;
                }

                oReader.Close();
                oConn.Close();
            }
            catch (Exception)
            {
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Follows the same path as the overload above, but the module is fixed to PoolAbleleger
        /// and no user or mandant context is attached.
        /// </summary>
        public CStack GetWebSystemStack(CSystemContext SystemContext, string gCompanyId)
        {
            CStack retVal = null;

            try
            {
                string sGuid = GetWebSystemStackGuid(SystemContext, gCompanyId);

                OdbcConnection oConn = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD);
                oConn.Open();

                OdbcCommand oCmd = new OdbcCommand("SELECT * FROM SYS_STAPEL WHERE ID = ?", oConn);
                oCmd.Parameters.AddWithValue("", sGuid);
                OdbcDataReader oReader = oCmd.ExecuteReader();

                if (oReader.Read())
                {
                    retVal = new CStack(sGuid, oReader["NAME"].ToString(), oReader["BESCHREIBUNG"].ToString(), common_cs.UniarchModul.PoolAbleleger, 200000, this);
                    retVal.StackType = (UAManagement.Capture.Stapel.StackTypes)StackTypes.SYSTEM;
                }

                oReader.Close();
                oConn.Close();
            }
            catch (Exception)
            {
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Like GetWebSystemStack, but the stack takes the caller's module. The row itself was
        /// inserted with PoolAbleleger when it did not exist yet.
        /// </summary>
        public CStack GetSystemStack(CSystemContext SystemContext, string gCompanyId, common_cs.UniarchModul modul)
        {
            CStack retVal = null;

            try
            {
                string sGuid = GetWebSystemStackGuid(SystemContext, gCompanyId);

                OdbcConnection oConn = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD);
                oConn.Open();

                OdbcCommand oCmd = new OdbcCommand("SELECT * FROM SYS_STAPEL WHERE ID = ?", oConn);
                oCmd.Parameters.AddWithValue("", sGuid);
                OdbcDataReader oReader = oCmd.ExecuteReader();

                if (oReader.Read())
                {
                    retVal = new CStack(sGuid, oReader["NAME"].ToString(), oReader["BESCHREIBUNG"].ToString(), modul, 200000,this);
                    retVal.StackType = (UAManagement.Capture.Stapel.StackTypes)StackTypes.SYSTEM;
                }

                oReader.Close();
                oConn.Close();
            }
            catch (Exception)
            {
                retVal = null;
            }

            return retVal;
        }
        
        /// <summary>
        /// Wenn der Systemstapel zurückgegeben, wird Guid werden refreshed, um einen eventuellen neu angelegten Systemstapel
        /// berücksichtigen zu können.
        /// </summary>
        /// <returns>Systemstapel</returns>
        public CStack GetSystemStack()
        {
            CStack retVal = null;

            try
            {
                // Uses the instance GetSystemStackGuid, so once the field is set the ID comes from
                // the cache. If ReloadStack returns null, the StackType assignment throws and the
                // catch turns that into a null result.
                retVal = ReloadStack(GetSystemStackGuid());
                retVal.StackType = (UAManagement.Capture.Stapel.StackTypes)StackTypes.SYSTEM;
            }
            catch (Exception)
            {
                retVal = null;
            }
            
            return retVal;
        }

        /// <summary>
        /// Constructs the stack from the cached instance ID without reading its row. "SU" goes into
        /// the argument that the other overloads fill with the row's description. With bLoad false,
        /// no Reload is made.
        /// </summary>
        public CStack GetSystemStack(bool bLoad)
        {
            CStack retVal = null;
            try
            {
                retVal = new CStack(GetSystemStackGuid(), "SYSTEM", "SU", this.Modul, 200000, this);
                retVal.StackType = (UAManagement.Capture.Stapel.StackTypes)StackTypes.SYSTEM;
                if(bLoad) retVal.Reload();
            }
            catch (Exception)
            {
                retVal = null;
            }

            return retVal;
        
        }
    }
}
