using common_cs;
using System;
using System.Data.Odbc;
using System.Text;
using System.Windows.Forms;
using UAManagement;
using UAManagement.Helpers;

#pragma warning disable 1591       // Keine Kommentarwarnungen

namespace Dralalio.Context
{
    /// <summary>
    /// Klasse zum Lizenzmanagment.
    /// </summary>
    internal class CLicense
    {
        #region public enums
        /// <summary>
        /// Enum values that are marked not used are never returned by GetLicence.
        /// </summary>
        public enum Result
        {
            OK,
            NO_USER,
            USER_NOT_EXISTED,                               // not used
            PWD_FAILED,                                     // not used
            NO_LICENSE,
            DEMOLIC_EXPIRED,                                // not used
            LIC_ERROR,
            LOGIN_ERROR,
            PRODUCER_NOT_ACCEPTED,
        }
        #endregion

        #region private member values
        private LicenseModel _LicModel;
        private LicenseType _LicType;
        private LicKeyData _KeyData;
        /// <summary>
        /// -1 means "no trial count known"; ShowDemoLicMessage then stays silent.
        /// </summary>
        private int _DemoDays = -1;
        private string _SN = String.Empty;
        private string _UserKuerzel = String.Empty;
        private string _sSysID = "<SYSTEM-ID>";
        private string _sConnStr = String.Empty;
        #endregion

        #region public members
        public LicenseModel LicModel
        {
            get => _LicModel;
            set => _LicModel = value;
        }

        public LicenseType LicType
        {
            get => _LicType;
            set => _LicType = value;
        }

        /// <summary>The key data of the licence held (what it grants); null without one.</summary>
        public LicKeyData KeyData => _KeyData;

        public int DemoDays => _DemoDays;

        public string SN => _SN;

        public string UserKuerzel => _UserKuerzel;
        #endregion

        /// <summary>
        ///  Konstruktor.
        /// </summary>
        public CLicense() { }

        /// <summary>
        /// Die Prüfung auf eine weitere Instanz ist deaktiviert.
        /// </summary>
        /// <returns>immer FALSE</returns>
        private bool otherProcessExist()
        {
            return false;
        }

        /// <summary>
        /// Ermittelt die Lizenzen aus der DB. Hier ist auch der Lizenz-Key enthalten mit welchem ein BLOWFISH initialisiert wird
        /// und damit Lic-Data Eintrag entschlüsselt wird.
        /// </summary>
        /// <param name="sHerstellerId">id des Herstellers</param>
        /// <param name="userContext">UserContext</param>
        /// <param name="LicModel">Lizenzmodell</param>
        /// <returns>Result enum</returns>
        public Result GetLicence(string sHerstellerId, CUserContextData userContext, LicenseModel LicModel)
        {
            using (OdbcConnection con = new OdbcConnection(userContext.SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return GetLicence(sHerstellerId, userContext, LicModel, con);
            }
        }

        /// <summary>
        /// Ermittelt die Lizenzen aus der DB. Hier ist auch der Lizenz-Key enthalten mit welchem ein BLOWFISH initialisiert wird
        /// und damit Lic-Data Eintrag entschlüsselt wird.
        /// </summary>
        /// <param name="sHerstellerId">id des Herstellers</param>
        /// <param name="userContext">UserContext</param>
        /// <param name="con">OdbcConnection</param>
        /// <param name="LicModel">Lizenzmodell</param>
        /// <returns>Result enum</returns>
        public Result GetLicence(string sHerstellerId, CUserContextData userContext, LicenseModel LicModel, OdbcConnection con)
        {
            StringBuilder sbUserName = new StringBuilder(256);
            StringBuilder sbPW = new StringBuilder(256);
            _sConnStr = userContext.SystemContext.Data.DBContext.ConnStrUD;
            _UserKuerzel = userContext.StrKuerzel;
            DBLicKey lic = null;
            LicMan.AUTHORIZE_RESULT LicResult = LicMan.AUTHORIZE_RESULT.ERROR;
            switch (LicModel)
            {
                case LicenseModel.SYSTEM:
                    // The system model is accepted only from the one fixed producer id; no licence
                    // is reserved.
                    if (sHerstellerId != "<PRODUCER-ID>") return Result.PRODUCER_NOT_ACCEPTED;
                    _LicModel = LicModel;
                    return Result.OK;
                case LicenseModel.LIC_FREE:
                    _LicModel = LicModel;
                    return Result.OK;
                case LicenseModel.VIEWER:
                case LicenseModel.CAP:
                case LicenseModel.UNIDES:
                    // Only these models reserve a licence in the session. For any other model
                    // LicResult stays ERROR and the call returns LIC_ERROR.
                    userContext.SystemContext.Data.SessionMng.AddLicLockToSession(userContext.SessionUID, LicModel, out lic, null, out LicResult);
                    // upgradable logic: LIG-ENTERPRISE = CAP = UNIDES; LIC-VIEWER = VIERER
                    break;
            }
            if (lic != null)
            {
                _SN = lic.SN;
                _LicType = lic.KeyData.LicType;
                _KeyData = lic.KeyData;
            }
            Result retValue = Result.OK;
            if (LicResult != LicMan.AUTHORIZE_RESULT.OK)
            {
                switch (LicResult)
                {
                    case LicMan.AUTHORIZE_RESULT.NO_LIZENZ:
                        retValue = Result.NO_LICENSE; break;
                    case LicMan.AUTHORIZE_RESULT.ERROR:
                        retValue = Result.LIC_ERROR; break;
                }
                // Clears the serial so Free does not release a licence that was never held.
                _SN = string.Empty;
            }
            else if (lic != null)
            {
                // A non-activated licence is a trial: remaining days = DayCount - days since
                // insert, measured by database time. For example, 30 - 27 = 3.
                if (!lic.Aktivated)
                {
                    DateTime? dtDBTime = CDbFunctions.GetDBTime(userContext.SystemContext.Data.DBContext.DbType, con);
                    // Without a database time the remaining days cannot be computed, so login
                    // fails.
                    if (!dtDBTime.HasValue) return Result.LOGIN_ERROR;
                    _DemoDays = lic.KeyData.DayCount - (dtDBTime.Value - lic.InsertTime).Days;
                    if (userContext.SystemContext.Data.AllowShowLicenceMsg) ShowDemoLicMessage(userContext.SystemContext.Resources.MessageBox);
                }
                _LicModel = LicModel;
            }
            return retValue;
        }

        /// <summary>
        /// Zeigt eine MessageBox bezüglich der noch verbleibenden Days für Demolizenzen
        /// </summary>
        /// <param name="uaMessageBox">UAMesagebox Instance</param>
        private void ShowDemoLicMessage(IUAMessageBox uaMessageBox)
        {
            int iLicDays = _DemoDays;
            if (iLicDays == -1) return;
            String sLicDays = "";
            String sCaption = "Lizenzen";
            // Negative day counts match no branch and show "Ihre Lizenz läuft  ab." with an empty
            // gap.
            if (iLicDays > 1)
            {
                sLicDays = String.Format("in {0} Tagen", iLicDays.ToString());
            }
            else if (iLicDays == 1)
            {
                sLicDays = "morgen";
            }
            else if (iLicDays == 0)
            {
                sLicDays = "heute";
            }
            String sMsg = String.Format("Ihre Lizenz läuft {0} ab.", sLicDays);
            uaMessageBox.Show(sMsg, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Die Lizenz wird freigegeben.
        /// </summary>
        internal void Free()
        {
            // Only concurrent licences that were actually reserved for a user are returned.
            if (string.IsNullOrEmpty(_SN) || string.IsNullOrEmpty(UserKuerzel) || _LicType != LicenseType.CONCURENT) return;
            OdbcConnection con = null;
            try
            {
                con = new OdbcConnection(_sConnStr);
                con.Open();
                // Exceptions are swallowed, so a failed release leaves the database entry in place
                // without notice.
                LicMan.DisposeLicenseKeyFromSubject(_SN, _UserKuerzel, _sSysID, con);
            }
            catch { /* ignore exceptions */ }
            finally
            {
                if (con != null)
                {
                    con.Close();
                    con.Dispose();
                }
            }
        }
    }
}
