/*
 * Loads and saves the master data shown in a management control, working in one of three roles.
 * For the debitor and kreditor roles, ManagementData reads a personal account through the
 * ExternFibu interface. It saves that account either as a row of the LIEFERANTEN table in a typed
 * dataset or back through ExternFibu with an optional single export. For the invoice-output role
 * it hands off to a MandantInfo, which reads and writes the client record and an account
 * suggestion over its own ODBC connection. ManagementData.MandInfo must be set before Save, or
 * Load in that role. ExternFibu must be set before Load or SaveWithExportPK in the account roles.
 */
using Infragistics.Win.UltraWinEditors;
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl
{
    #region MandantInfo
    /// <summary>
    /// Holds the client's address, tax and bank data plus an optional account suggestion, keyed by
    /// client, office and fibu numbers. LoadFibuInfo fills the fields from the database, and
    /// SaveFibuInfo writes them back to the same record.
    /// </summary>
    public class MandantInfo 
    {
        #region member fields
        /// <summary>
        /// The client, fibu and office numbers are set only by the constructor and form the lookup
        /// key for Mandant.GetById in both load and save.
        /// </summary>
        private int _MandNr;
        private int _Fibu;
        /// <summary>
        /// The only key part with a setter; it feeds the account-suggestion UID and the LIEFERANTEN
        /// filter in ManagementData.Save, so it must be set before LoadFibuInfo for the suggestion
        /// to match.
        /// </summary>
        private int _BetriebsNr;
        private int _KanzleiNr;
        private string m_strBeschr         ;
        private string m_strSteuerNr       ;
        private string m_strU_St_ID        ;
        private string m_strW_IDNR         ;
        private string m_strKost1          ;
	    private string m_strKost2          ;
	    private string m_strKundenNr       ;
	    private string m_strFirmenBez      ;
	    private string m_strStarsse        ;
	    /// <summary>
	    /// PLZ and LKZ start as empty strings; the other string fields stay null until LoadFibuInfo
	    /// finds a record.
	    /// </summary>
	    private string m_sPLZ              ="";
	    private string m_strOrt            ;
	    private string m_strPostfach       ;
	    private string m_strTel1           ;
	    private string m_strTel2           ;
	    private string m_strFax            ;
	    private string m_strEMail          ;
	    private string m_strBLZ1           ;
	    private string m_strBankKonto1     ;
        private string m_strIBAN1          ;
        private string m_strBLZ2           ;
        private string m_strBankKonto2     ;
        private string m_strIBAN2          ;
        private string m_sLKZ = string.Empty ;

        /// <summary>
        /// Stays null until LoadFibuInfo runs with a nonzero variant; SaveFibuInfo writes the
        /// suggestion only when this is non-null.
        /// </summary>
        private UAManagement.Fibu.Sys_Konten_VorschlagInfo _sysKontenVorschlagInfo = null;
        #endregion member fields
        #region Properties
        public int   MandNr 
        { 
            get { return _MandNr; }
        }
        public int Fibu
        {
            get { return _Fibu; }
        } 
        public int KanzleiNr 
        { 
            get { return _KanzleiNr; }
        }
        public int   BetriebsNr      
        {
            get { return _BetriebsNr; }
            set { _BetriebsNr = value; }
        }
        public string PLZ            
        { 
            get { return m_sPLZ; }
            set { m_sPLZ= value; }
        }
        public string LKZ
        {
            get { return m_sLKZ; }
            set { m_sLKZ = value; }
        }
        public string Beschreibung     
        { 
            get { return m_strBeschr; }
            set { m_strBeschr = value; }
        }
        public string SteuerNr       
        { 
            get { return m_strSteuerNr; }
            set { m_strSteuerNr = value; }
        }
        public string U_St_ID        
        { 
            get { return m_strU_St_ID; } 
            set { m_strU_St_ID = value; } 
        }
        public string W_IDNR         
        { 
            get { return m_strW_IDNR; }
            set { m_strW_IDNR = value; }
        }
        public string Kost1          
        { 
            get { return m_strKost1; }
            set { m_strKost1 = value; }
        }
        public string Kost2          
        { 
            get { return m_strKost2; }
            set { m_strKost2 = value; }
        }
        public string KundenNr       
        { 
            get { return m_strKundenNr; }
            set { m_strKundenNr = value; }
        }
        public string FirmenBez      
        { 
            get { return m_strFirmenBez; }
            set { m_strFirmenBez = value; }
        }
        public string Strasse        
        { 
            get { return m_strStarsse; }
            set { m_strStarsse= value; }
        }
        public string Ort            
        { 
            get { return m_strOrt; }
            set { m_strOrt = value; }
        }
        public string Postfach       
        { 
            get { return m_strPostfach; }
            set { m_strPostfach = value; }
        }
        public string Tel1           
        { 
            get { return m_strTel1; }
            set { m_strTel1 = value; }
        }
        public string Tel2           
        { 
            get { return m_strTel2; }
            set { m_strTel2 = value; }
        }
        public string Fax            
        { 
            get { return m_strFax; }
            set { m_strFax = value; }
        }
        public string EMail          
        { 
            get { return m_strEMail; }
            set { m_strEMail = value; }
        }
        public string BLZ1           
        { 
            get { return m_strBLZ1; }
            set { m_strBLZ1 = value; }
        }
        public string BankKonto1     
        { 
            get { return m_strBankKonto1; }
            set { m_strBankKonto1 = value; }
        }
        public string IBAN1           
        { 
            get { return m_strIBAN1; }
            set { m_strIBAN1 = value; }
        }
        public string BLZ2           
        { 
            get { return m_strBLZ2; }
            set { m_strBLZ2 = value; }
        }
        public string BankKonto2     
        { 
            get { return m_strBankKonto2; }
            set { m_strBankKonto2 = value; }
        }
        public string IBAN2           
        { 
            get { return m_strIBAN2; }
            set { m_strIBAN2 = value; }
        }
        #endregion Properties
        /// <summary>
        /// Only the key is taken here; the data fields are filled later by LoadFibuInfo.
        /// </summary>
        public MandantInfo(int   iMandNr, 
            int   iKanzleiNr, 
            int iFibu  )
        {
            _MandNr = iMandNr;
            _KanzleiNr = iKanzleiNr;
            _Fibu = iFibu;
        }
        /// <summary>
        /// Null means SaveFibuInfo leaves the suggestion table untouched; LoadFibuInfo sets it to
        /// null when the lookup reports an error.
        /// </summary>
        public UAManagement.Fibu.Sys_Konten_VorschlagInfo SysKontenVorschlag
        {
            get { return _sysKontenVorschlagInfo; }
        }

        /// <summary>
        /// An empty DSN makes this a no-op, and a failing Open propagates unchanged. If no client
        /// record is found, the fields and the suggestion keep their previous values.
        /// </summary>
        public void LoadFibuInfo(string sDSN, Int64 nAusgRechVariante)
        {
            if( false == string.IsNullOrEmpty(sDSN) )
            {
                using( OdbcConnection Con = new OdbcConnection(sDSN) )
                {
                    Con.Open();
                    UAManagement.Fibu.MandantInfo mInfo = UAManagement.Fibu.Mandant.GetById(_MandNr, _KanzleiNr, _Fibu, Con);
                    if( null != mInfo )
                    {
                        // BESCHR, STRASSE, PLZ and ORT are read through the MandatBasisInfo cast,
                        // and SaveFibuInfo writes the same members through the same cast, so both
                        // directions address the same values.
                        m_strBeschr        = ((UAManagement.Fibu.MandatBasisInfo)mInfo).BESCHR      ;
                        m_strSteuerNr      = mInfo.STEUERNR    ;
                        m_strU_St_ID       = mInfo.USTID       ;
                        m_strW_IDNR        = mInfo.W_IDNR      ;
                        m_strFirmenBez     = mInfo.FIRMENBEZ   ;
                        m_strStarsse       = ((UAManagement.Fibu.MandatBasisInfo)mInfo).STRASSE     ;
                        m_sPLZ             = ((UAManagement.Fibu.MandatBasisInfo)mInfo).PLZ         ;
                        m_strOrt           = ((UAManagement.Fibu.MandatBasisInfo)mInfo).ORT         ;
                        m_strPostfach      = mInfo.POSTFACH    ;
                        m_strTel1          = mInfo.TEL1        ;
                        m_strTel2          = mInfo.TEL2        ;
                        m_strFax           = mInfo.FAX         ;
                        m_strEMail         = mInfo.EMAIL       ;
                        m_strBankKonto1    = mInfo.BANKKONTO   ;
                        m_strBankKonto2    = mInfo.BANKKONTO2  ;
                        m_strBLZ1          = mInfo.BLZ         ;
                        m_strBLZ2          = mInfo.BLZ2        ;
                        m_strIBAN1         = mInfo.IBAN        ;
                        m_strIBAN2         = mInfo.IBAN2       ;
                        m_sLKZ             = mInfo.LKZ         ;
                    }
                    // With a variant of 0 the suggestion field is not touched, so any suggestion
                    // from an earlier load survives.
                    if( null != mInfo && 0 != nAusgRechVariante)
                    {
                        // Kontenvorschlag in Sys_Konten_Vorschlag von diesen Mandanten und der gewählte Ausgangsrechnung-Variante
                        string sysKontenVsID = UAManagement.Fibu.Sys_Konten_Vorschlag.GetFibuUID(_MandNr, _Fibu, _KanzleiNr, _BetriebsNr, 0, nAusgRechVariante);
                        UAManagement.Fibu.Sys_Konten_VorschlagInfo k = UAManagement.Fibu.Sys_Konten_Vorschlag.GetByID(sysKontenVsID, Con);
                        if(null == k )
                        {
                            // When no suggestion row exists yet, a new object carrying the
                            // computed UID and KONTO = -1, BU = -1 is kept. SaveFibuInfo then
                            // finds no row under that UID and creates one, unless IsEmpty reports
                            // it empty.
                            k = new UAManagement.Fibu.Sys_Konten_VorschlagInfo() { UID = sysKontenVsID, KONTO = -1, BU = -1 };
                            _sysKontenVorschlagInfo = k;
                        }
                        else if( null == k.Error )
                            _sysKontenVorschlagInfo = k;
                        else
                            _sysKontenVorschlagInfo = null;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike LoadFibuInfo, a failed Open is rethrown as an exception with a fixed German
        /// message, and the original exception is dropped. The client record is written first, then
        /// the account suggestion.
        /// </summary>
        public void SaveFibuInfo(string sDSN)
        {
            if( false == string.IsNullOrEmpty(sDSN) )
            {
                using( OdbcConnection Con = new OdbcConnection(sDSN) )
                {
                    try
                    {
                        Con.Open();
                    }
                    catch (Exception)
                    {
                        throw new Exception("Verbindung zur Datenbank konnte nicht hergestellt werden.");
                    }
                    // A missing client record skips the update silently, but the suggestion is
                    // still processed below.
                    UAManagement.Fibu.MandantInfo mInfo = UAManagement.Fibu.Mandant.GetById(_MandNr, _KanzleiNr, _Fibu, Con);
                    if( null != mInfo )
                    {
                        ((UAManagement.Fibu.MandatBasisInfo)mInfo).BESCHR      = m_strBeschr      ;
                        mInfo.STEUERNR    = m_strSteuerNr    ;
                        mInfo.USTID       = m_strU_St_ID     ;
                        mInfo.W_IDNR      = m_strW_IDNR      ;
                        mInfo.FIRMENBEZ   = m_strFirmenBez   ;
                        ((UAManagement.Fibu.MandatBasisInfo)mInfo).STRASSE     = m_strStarsse     ;
                        ((UAManagement.Fibu.MandatBasisInfo)mInfo).PLZ         = m_sPLZ           ;
                        ((UAManagement.Fibu.MandatBasisInfo)mInfo).ORT         = m_strOrt         ;
                        mInfo.POSTFACH    = m_strPostfach    ;
                        mInfo.TEL1        = m_strTel1        ;
                        mInfo.TEL2        = m_strTel2        ;
                        mInfo.FAX         = m_strFax         ;
                        mInfo.EMAIL       = m_strEMail       ;
                        mInfo.BANKKONTO   = m_strBankKonto1  ;
                        mInfo.BANKKONTO2  = m_strBankKonto2  ;
                        mInfo.BLZ         = m_strBLZ1        ;
                        mInfo.BLZ2        = m_strBLZ2        ;
                        mInfo.IBAN        = m_strIBAN1       ;
                        mInfo.IBAN2       = m_strIBAN2       ;
                        mInfo.LKZ         = m_sLKZ           ;

                        // Update takes the record by ref. A false result throws, so the suggestion
                        // step after this block does not run.
                        if( false == UAManagement.Fibu.Mandant.Update( ref mInfo, Con) )
                        {
                            throw new Exception("Mandanten-Daten könnten ");
                        }
                    }

                    // The stored suggestion is reloaded by UID and compared to the in-memory one,
                    // so that an unchanged suggestion causes no write.
                    if( null != _sysKontenVorschlagInfo )
                    {
                        UAManagement.Fibu.Sys_Konten_VorschlagInfo kvi = 
                            UAManagement.Fibu.Sys_Konten_Vorschlag.GetByID(_sysKontenVorschlagInfo.UID, Con);
                        bool boUpdate = false;
                        if( null != kvi )
                        {
                            // Any difference in KONTO, BU, KOST1, KOST2, UKNR or MINUS_GUTSCHRIFT
                            // counts as a change. For example, a stored KONTO of 8400 against 8410
                            // in memory sets boUpdate.
                            boUpdate = kvi.KONTO != _sysKontenVorschlagInfo.KONTO
                                || kvi.BU != _sysKontenVorschlagInfo.BU
                                || kvi.KOST1 != _sysKontenVorschlagInfo.KOST1
                                || kvi.KOST2 != _sysKontenVorschlagInfo.KOST2
                                || kvi.UKNR != _sysKontenVorschlagInfo.UKNR
                                || kvi.MINUS_GUTSCHRIFT != _sysKontenVorschlagInfo.MINUS_GUTSCHRIFT
                                ;
                            // A change is applied as delete followed by Create. If the in-memory
                            // suggestion is empty, the stored row is deleted and not recreated,
                            // which is how clearing a suggestion removes it.
                            if( true == boUpdate )
                                UAManagement.Fibu.Sys_Konten_Vorschlag.Delete(_sysKontenVorschlagInfo.UID, Con);
                        }
                        else
                        {
                            // With no stored row, the suggestion is created as long as it is not
                            // empty.
                            boUpdate = true;
                        }
                        if( true == boUpdate &&  false == _sysKontenVorschlagInfo.IsEmpty() )
                            UAManagement.Fibu.Sys_Konten_Vorschlag.Create(_sysKontenVorschlagInfo, Con);
                    }
                }
            }
        }
    }
    #endregion MandantInfo
    #region ManagementData
    /// <summary>
    /// Works in the role chosen by ManagementRoleModel. Load fills the fields from a personal
    /// account, or from the client data in the invoice-output role. Save writes them to LIEFERANTEN
    /// or to MandantInfo, and SaveWithExportPK writes them back to the account through ExternFibu.
    /// </summary>
    public class ManagementData
    {
        #region member fields
        private Dralalio.UACommonUD.IExternFibu _ExternFibu = null; // Common Fibu
        /// <summary>
        /// Must be non-null before Save, or Load in the invoice-output role; it also supplies the
        /// key used to fill LIEFERANTEN.
        /// </summary>
        private MandantInfo m_MandInfo;
        private Dralalio.DB.DsLieferanten _dsLiferanten = null;
        private int m_nSA;
        private int m_nMND_13b;
        private int m_nMND_EU = 0;
        private string m_sPLZ;
        private string m_sMND_PLZ;
        private string m_sMND_LKZ;
        private string m_sLKZ;

        /// <summary>
        /// The current account number. It selects the LIEFERANTEN row in Save, and Refresh reloads
        /// by it. In the invoice-output role it holds the output-invoice variant passed to Load.
        /// </summary>
        private long m_nNummer = 0;
        private long _nALT_BU_KONTO = 0;
        private int m_fSL_BU = 0;
        private int m_nUKNr = 0;
        private int m_nProblemFlag = 0;

        private int m_Enable_WFNOTES = 0;
        private int m_SEPA = 0;
        private int m_MINUS_GUTSCHRIFT = 0;

        /// <summary>
        /// Defaults to the kreditor role; every load and save branches on this value.
        /// </summary>
        private ManagementRoleModels _ManagementRoleModel = ManagementRoleModels.KREDITOR_ROLE;


        private string m_strKurzBez    ;
        private string m_strSteuerNr   ;
        private string m_strU_St_ID   ;
        private string m_strW_IDNR    ;
        private string m_strKundenNr  ;
        private string m_strFirmenBez  ;
        private string m_strStarsse    ;
        private string m_strOrt        ;
        private string m_strPostfach   ;
        private string m_strTel1       ;
        private string m_strTel2       ;
        private string m_strFax        ;
        private string m_strEMail      ;
        private string m_strBLZ1       ;
        private string m_strBankKonto1 ;
        private string m_strIBAN1 ;
        private string m_strBLZ2       ;
        private string m_strBankKonto2 ;
        private string m_strIBAN2 ;
        private string m_strMND_Name;
        private string m_strMND_Strasse;
        private string m_strMND_Ort;
        private string m_strMND_Postfach;
        private string m_strMND_RNR_Muster;
        private string m_WorkflowName = string.Empty;
        private string m_BIC1;
        private string m_BIC2;
        private string m_WorkflowId;
        #endregion member fields
        #region properties
        public Dralalio.UACommonUD.IExternFibu ExternFibu
        {
            get { return _ExternFibu; }
            set { _ExternFibu = value; }
        }
 
        public MandantInfo MandInfo
        {
            get { return m_MandInfo; }
            set { m_MandInfo = value; }
        }
        public Dralalio.DB.DsLieferanten LiferantenDataset
        {
            get { return _dsLiferanten; }
            set { _dsLiferanten = value; }
        }
        public ManagementRoleModels ManagementRoleModel
        {
            get { return _ManagementRoleModel; }
            set { _ManagementRoleModel = value; }
        }
        public string MND_LKZ
        {
            get { return m_sMND_LKZ; }
            set { m_sMND_LKZ = value; }
        }
        public string LKZ
        {
            get { return m_sLKZ; }
            set { m_sLKZ = value; }
        }
        public Int64     Nummer        
        {
            get { return m_nNummer;  }
            set { m_nNummer = value;  }
        }
        public Int64 ALT_BU_KONTO
        {
            get { return _nALT_BU_KONTO; }
            set { _nALT_BU_KONTO = value; }
        }
        public Int32     SA            
        {
            get { return m_nSA; }
            set { m_nSA = value; }
        }
        public string PLZ            
        { 
            get { return m_sPLZ; }
            set { m_sPLZ = value; }
        }
        public string MND_PLZ        
        { 
            get { return m_sMND_PLZ; }
            set { m_sMND_PLZ = value; }
        }
        public Int32     MND_13b        
        {
            get { return m_nMND_13b; }
            set { m_nMND_13b = value; }
        }
        public Int32 MND_EU
        {
            get { return m_nMND_EU; }
            set { m_nMND_EU = value; }
        }
        public Int32 UKNr
        {
            get { return m_nUKNr; }
            set { m_nUKNr = value; }
        }
        public Int32 ProblemFlag
        {
            get { return m_nProblemFlag; }
            set { m_nProblemFlag = value; }
        }
        #region Workflow
        /// <summary>
        /// Workflow-GUID als string
        /// </summary>
        public string WorkflowId
        {
            get { return m_WorkflowId; }
            set { m_WorkflowId = value; }
        }
        /// <summary>
        /// Name des Workflow gemäß Eintrag in der Workflow-DB
        /// </summary>
        public string WorkflowName
        {
            get { return m_WorkflowName; }
            set { m_WorkflowName = value; }
        }
        public Int32 EnableWFNotes
        {
            get { return m_Enable_WFNOTES; }
            set { m_Enable_WFNOTES = value; }
        }
        #endregion workflow
        public Int32 SEPA
        {
            get { return m_SEPA; }
            set { m_SEPA = value; }
        }
        public Int32 MINUS_GUTSCHRIFT
        {
            get { return m_MINUS_GUTSCHRIFT; }
            set { m_MINUS_GUTSCHRIFT = value; }
        }
        #region strings
        public string KurzBez       
        { 
            get { return m_strKurzBez; }
            set { m_strKurzBez = value; }
        }
        public string SteuerNr      
        { 
            get { return m_strSteuerNr; }
            set { m_strSteuerNr = value; }
        }
        public string U_St_ID       
        { 
            get { return m_strU_St_ID; }
            set { m_strU_St_ID = value; }
        }
        public string KundenNr      
        { 
            get { return m_strKundenNr; }
            set { m_strKundenNr = value; }
        }
        public string FirmenBez     
        { 
            get { return m_strFirmenBez; }
            set { m_strFirmenBez = value; }
        }
        public string Strasse      
        { 
            get { return m_strStarsse; }
            set { m_strStarsse = value; }
        }
        public string Ort          
        { 
            get { return m_strOrt; }
            set { m_strOrt = value; }
        }
        public string Postfach      
        { 
            get { return m_strPostfach; }
            set { m_strPostfach = value; }
        }
        public string Tel1          
        { 
            get { return m_strTel1; }
            set { m_strTel1 = value; }
        }
        public string Tel2          
        { 
            get { return m_strTel2; }
            set { m_strTel2 = value; }
        }
        public string Fax           
        { 
            get { return m_strFax; }
            set { m_strFax = value; }
        }
        public string EMail         
        { 
            get { return m_strEMail; }
            set { m_strEMail = value; }
        }
        public string BLZ1         
        { 
            get { return m_strBLZ1; }
            set { m_strBLZ1 = value; }
        }
        public string BankKonto1    
        { 
            get { return m_strBankKonto1; }
            set { m_strBankKonto1 = value; }
        }
        public string IBAN1        
        { 
            get { return m_strIBAN1; }
            set { m_strIBAN1 = value; }
        }
        public string BLZ2         
        { 
            get { return m_strBLZ2; }
            set { m_strBLZ2 = value; }
        }
        public string BankKonto2    
        { 
            get { return m_strBankKonto2; }
            set { m_strBankKonto2 = value; }
        }
        public string IBAN2        
        { 
            get { return m_strIBAN2; }
            set { m_strIBAN2 = value; }
        }
        public string BIC2        
        { 
            get { return m_BIC2; }
            set { m_BIC2 = value; }
        }
        public string BIC1        
        { 
            get { return m_BIC1; }
            set { m_BIC1 = value; }
        }
        public string MND_Name
        {
            get { return m_strMND_Name; }
            set { m_strMND_Name = value; }
        }
        public string MND_Strasse
        {
            get { return m_strMND_Strasse; }
            set { m_strMND_Strasse = value; }
        }
        public string MND_Ort
        {
            get { return m_strMND_Ort; }
            set { m_strMND_Ort = value; }
        }
        public string MND_Postfach
        {
            get { return m_strMND_Postfach; }
            set { m_strMND_Postfach = value; }
        }
        public string MND_RNR_Muster
        {
            get { return m_strMND_RNR_Muster; }
            set { m_strMND_RNR_Muster = value; }
        }

        public string W_IDNR            
        { 
            get { return m_strW_IDNR; }
            set { m_strW_IDNR = value; }
        }
        #endregion strings
        #endregion properties
        #region constructors
        public ManagementData()
        {
        }
        #endregion constructors
        #region Methoden
        /// <summary>
        /// Both account roles fill LIEFERANTEN for the client key and the role value, then update
        /// only the row whose NR matches Nummer. The invoice-output role delegates to MandantInfo.
        /// Other role values write nothing.
        /// </summary>
        public void Save(string sDSN)
        {
            // Debitor/Kreditor-Rolle: Datensatz in LIEFERANTEN
            // OutInvoice-Rolle: Mandanten-Daten
            Dralalio.DB.DsLieferanten ds = new Dralalio.DB.DsLieferanten();
            Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTENTableAdapter ta 
                = new Dralalio.DB.DsLieferantenTableAdapters.LIEFERANTENTableAdapter();
            using( OdbcConnection con = new OdbcConnection(sDSN) )
            {
                // Open is not guarded here, so a connection failure propagates as thrown by the
                // ODBC provider.
                con.Open();
                ta.Connection = con;
                switch( _ManagementRoleModel)
                {
                    case ManagementRoleModels.DEBITOR_ROLE:
                    {
                        // The role is cast to int and passed as a filter argument, so debitor and
                        // kreditor rows in the same table are told apart by this value.
                        ta.FillByBetriebsNr(ds.LIEFERANTEN
                            , m_MandInfo.MandNr
                            , m_MandInfo.Fibu
                            , m_MandInfo.KanzleiNr
                            , (int) _ManagementRoleModel
                            , m_MandInfo.BetriebsNr );

                        // Select filters the filled rows with an expression such as "NR = 10001"
                        // built from the current account number.
                        Dralalio.DB.DsLieferanten.LIEFERANTENRow[] rows = ds.LIEFERANTEN.Select("NR = "+m_nNummer.ToString()) as Dralalio.DB.DsLieferanten.LIEFERANTENRow[];
                        // When no row matches, only a console message is written; nothing is saved
                        // and no exception reaches the caller.
                        if( 0 < rows.Length )
                        {
                            Dralalio.DB.DsLieferanten.LIEFERANTENRow drRow = rows[0];
                            // Copies the in-memory fields into the row before ta.Update writes
                            // that single row back.
                            ManagementDataMemToLifDataRow(drRow);
                            ta.Update(drRow);
                        }
                        else
                        {
                            System.Console.WriteLine("!!!Error!!! ManagementData.Load() Debitor \""+ m_nNummer.ToString() +"\" existiert nicht.");
                        }
                    }
                        break;
                    case ManagementRoleModels.KREDITOR_ROLE:
                    {
                        ta.FillByBetriebsNr(ds.LIEFERANTEN
                            , m_MandInfo.MandNr
                            , m_MandInfo.Fibu
                            , m_MandInfo.KanzleiNr
                            , (int)_ManagementRoleModel
                            , m_MandInfo.BetriebsNr);

                        System.Data.DataRow[] rows = ds.LIEFERANTEN.Select("NR = "+m_nNummer.ToString());
                        System.Data.DataView dv = ds.LIEFERANTEN.DefaultView;

                        if( 0 < rows.Length )
                        {
                            Dralalio.DB.DsLieferanten.LIEFERANTENRow drRow = rows[0] as Dralalio.DB.DsLieferanten.LIEFERANTENRow;
                            ManagementDataMemToLifDataRow(drRow);
                            ta.Update(drRow);
                        }
                        else
                        {
                            System.Console.WriteLine("!!!Error!!! ManagementData.Load() Kreditor \""+ m_nNummer.ToString() +"\" existiert nicht.");
                        }
                    }
                        break;
                    case ManagementRoleModels.OUT_INVOICE_ROLE:
                    {
                        // SaveFibuInfo opens its own connection from the same DSN, so the
                        // connection opened above is not used in this branch.
                        m_MandInfo.SaveFibuInfo(sDSN);
                    }
                        break;

                }
                con.Close();
            }
        }
        /// <summary>
        /// Reloads with the current number and the current role. In the invoice-output role this
        /// passes the stored variant back to LoadFibuInfo.
        /// </summary>
        public void Refresh(string sDSN)
        {
            Load(m_nNummer, sDSN);
        }

        /// <summary>
        /// In the account roles a number of 0 skips the lookup and leaves every field as it was. In
        /// the invoice-output role the argument is not an account number; it is passed to
        /// LoadFibuInfo as the output-invoice variant and stored as Nummer.
        /// </summary>
        public void Load(Int64 SelectedAccountNr, string sDSN)
        {
            Dralalio.UACommonUD.Konten.CPersonenkonto pk = null;
            switch (ManagementRoleModel )
            {
                case ManagementRoleModels.DEBITOR_ROLE:
                    if (SelectedAccountNr != 0)
                        pk = ExternFibu.Konten.GetPersonenkonto(SelectedAccountNr, UAManagement.CAbgleich.KontoTyp.Debitor);
                    break;
                case ManagementRoleModels.KREDITOR_ROLE:
                    if (SelectedAccountNr != 0)
                        pk = ExternFibu.Konten.GetPersonenkonto(SelectedAccountNr, UAManagement.CAbgleich.KontoTyp.Kreditor);
                    break;
                case ManagementRoleModels.OUT_INVOICE_ROLE:
                    m_MandInfo.LoadFibuInfo(sDSN, SelectedAccountNr);
                    m_nNummer = SelectedAccountNr;
                    break;
            }
            // Runs in every role, but with a null account it changes nothing, so the
            // invoice-output role keeps its personal-account fields unchanged.
            SetDataFromPK(pk);
        }

        /// <summary>
        /// Lädt die Personenkonten-Daten
        /// </summary>
        /// <param name="pk">Personenkonten-Daten</param>
        private void SetDataFromPK(Dralalio.UACommonUD.Konten.CPersonenkonto pk)
        {
            // A null account leaves all fields unchanged, which is what Load relies on for number
            // 0 and for the invoice-output role.
            if (null != pk)
            {
                m_nNummer = pk.Nr;
                m_strKurzBez    = pk.Bezeichung;
                m_strSteuerNr   = pk.STEUERNR;
                m_strU_St_ID    = pk.U_ST_ID;
                m_strW_IDNR     = pk.W_IDNR;
                m_strKundenNr   = pk.KundenNr;
                m_strFirmenBez  = pk.FirmenBez;
                // Address and contact values come from the Kontakt sub-object; the postal code is
                // read from PLZ_AN, and the client postal code from MND_PLZ_AN.
                m_strStarsse    = pk.Kontakt.Strasse;
                m_sPLZ          = pk.Kontakt.PLZ_AN;
                m_strOrt        = pk.Kontakt.Ort;
                m_strPostfach   = pk.Kontakt.Postfach;
                m_strTel1       = pk.Kontakt.Tel1;
                m_strTel2       = pk.Kontakt.Tel2;
                m_strFax        = pk.Kontakt.Fax;
                m_strEMail      = pk.Kontakt.EMail;
                m_strBLZ1       = pk.BLZ;
                m_strBankKonto1 = pk.BANKKONTO;
                m_strIBAN1      = pk.IBAN;
                m_strBLZ2       = pk.BLZ2;
                m_strBankKonto2 = pk.BANKKONTO2;
                m_strIBAN2      = pk.IBAN2;
                m_strMND_Name   = pk.MND_NAME;
                m_strMND_Strasse = pk.MND_STRASSE;
                m_sMND_PLZ      = pk.MND_PLZ_AN;
                m_strMND_Ort    = pk.MND_ORT;
                m_strMND_Postfach = pk.MND_POSTFACH;
                m_strMND_RNR_Muster = pk.MND_RNR_MUSTER;
                m_nMND_13b      = pk.MND_13B;
                m_nMND_EU       = pk.MND_EU;
                m_nUKNr         =pk.UkNr;
                m_sMND_LKZ         = pk.MND_LKZ;

                ProblemFlag     = pk.ProblemFlag;
                m_BIC1          = pk.BIC1;
                m_BIC2          = pk.BIC2;
                WorkflowId      = pk.WorkflowId;
                WorkflowName    = pk.WorkflowName;
                EnableWFNotes   = pk.EnableWFNotes;
                SEPA            = pk.SEPA;
                MINUS_GUTSCHRIFT= pk.MINUS_GUTSCHRIFT;
                _nALT_BU_KONTO  = pk.ALT_BU_KONTO;
                m_sLKZ          = pk.LKZ;
            }
        }
        /// <summary>
        /// Copies a LIEFERANTEN row into the fields; the WORKFLOW column holds id and name in one
        /// string separated by the first "=".
        /// </summary>
        private void ManagementDataMemFromLifDataRow(Dralalio.DB.DsLieferanten.LIEFERANTENRow dr)
        {
            m_nNummer       = dr.NR;
            m_strKurzBez    = dr.BEZEICHNUNG;
            m_strSteuerNr   = dr.STEUERNR;
            m_strU_St_ID    = dr.U_ST_ID;
            m_strW_IDNR     = dr.W_IDNR;
            m_strKundenNr   = dr.KUNDENNR;
            m_strFirmenBez  = dr.FIRMENBEZ;
            m_strStarsse    = dr.STRASSE;
            m_sPLZ          = dr.PLZ;
            m_strOrt        = dr.ORT;
            m_strPostfach   = dr.POSTFACH;
            m_strTel1       = dr.TEL1;
            m_strTel2       = dr.TEL2;
            m_strFax        = dr.FAX;
            m_strEMail      = dr.EMAIL;
            m_strBLZ1       = dr.BLZ;
            m_strBankKonto1 = dr.BANKKONTO;
            m_strIBAN1      = dr.IBAN;
            m_strBLZ2       = dr.BLZ2;
            m_strBankKonto2 = dr.BANKKONTO2;
            m_strIBAN2      = dr.IBAN2;
            m_strMND_Name     = dr.MND_NAME;
            m_strMND_Strasse   = dr.MND_STRASSE;
            m_sMND_PLZ         = dr.MND_PLZ;
            m_strMND_Ort = dr.MND_ORT;
            m_strMND_Postfach = dr.MND_POSTFACH;
            m_strMND_RNR_Muster    = dr.MND_RNR_MUSTER;
            m_nMND_13b      = dr.MND_13B;
            m_nMND_EU       = dr.MND_EU;
            UKNr            = dr.UKNR;
            m_BIC1          = dr.BIC1;
            m_BIC2          = dr.BIC2;
            ProblemFlag     = dr.PROBLEMFLAG;
            string wf       = dr.WORKFLOW;
            // For a WORKFLOW value of "abc=Freigabe", sep is 3, so WorkflowId becomes "abc" and
            // WorkflowName "Freigabe". A value without "=" gives sep -1, and Substring(0, -1)
            // throws ArgumentOutOfRangeException.
            int sep         = wf.IndexOf("=", 0);
            WorkflowId      = wf.Substring(0,sep);
            WorkflowName    = wf.Substring(sep+1);
            EnableWFNotes   = dr.ENABLE_WFNOTES;
        }
        /// <summary>
        /// The account number flows from the row into memory; every other listed field flows from
        /// memory into the row, which Save then writes with the table adapter.
        /// </summary>
        private void ManagementDataMemToLifDataRow(Dralalio.DB.DsLieferanten.LIEFERANTENRow dr)
        {
            m_nNummer = dr.NR;
            dr.BEZEICHNUNG = m_strKurzBez;
            dr.STEUERNR = m_strSteuerNr;
            dr.U_ST_ID = m_strU_St_ID;
            dr.W_IDNR = m_strW_IDNR;
            dr.KUNDENNR = m_strKundenNr;
            dr.FIRMENBEZ = m_strFirmenBez;
            dr.STRASSE = m_strStarsse;
            dr.PLZ = m_sPLZ;
            dr.ORT = m_strOrt;
            dr.POSTFACH = m_strPostfach;
            dr.TEL1 = m_strTel1;
            dr.TEL2 = m_strTel2;
            dr.FAX = m_strFax;
            dr.EMAIL = m_strEMail;
            dr.BLZ = m_strBLZ1;
            dr.BANKKONTO = m_strBankKonto1;
            dr.IBAN = m_strIBAN1;
            dr.BLZ2 = m_strBLZ2;
            dr.BANKKONTO2 = m_strBankKonto2;
            dr.IBAN2 = m_strIBAN2;
            dr.MND_NAME = m_strMND_Name;
            dr.MND_STRASSE = m_strMND_Strasse;
            dr.MND_PLZ = m_sMND_PLZ;
            dr.MND_ORT = m_strMND_Ort;
            dr.MND_POSTFACH = m_strMND_Postfach;
            dr.MND_RNR_MUSTER = m_strMND_RNR_Muster;
            dr.MND_13B = m_nMND_13b; // Checkbox
            dr.MND_EU = m_nMND_EU; // Checkbox
            dr.UKNR = m_nUKNr;
            dr.PROBLEMFLAG = ProblemFlag;
            dr.BIC1 = m_BIC1;
            dr.BIC2 = m_BIC2;
            // The comparison evaluates left to right: true == false is false, and false ==
            // IsNullOrWhiteSpace(id) is true for a non-blank id. The workflow name is written only
            // when a workflow id is set, otherwise the column is cleared.
            if (true == false == string.IsNullOrWhiteSpace(m_WorkflowId))
                dr.WORKFLOW = m_WorkflowName;
            else
                dr.WORKFLOW = "";
            dr.ENABLE_WFNOTES = m_Enable_WFNOTES;
            dr.SEPA = SEPA;
            dr.ALT_BU_KONTO = ALT_BU_KONTO;
            dr.LKZ = m_sLKZ;
            dr.MND_LKZ = m_sMND_LKZ;
        }

        /* Speichern des Personenkontos je nach ManagementRoleModel
         * ManagementRoleModels.DEBITOR_ROLE
         * ManagementRoleModels.KREDITOR_ROLE
         * 
         * Prüfung CanExportSinglePK => ja   => Personenkonto einzeln exportieren, danach übernehmen
         *                           => nein => Personenkonto übernehmen
         */
        internal void SaveWithExportPK()
        {
            // The invoice-output role has no personal account, so nothing is exported or edited.
            if (_ManagementRoleModel == ManagementRoleModels.OUT_INVOICE_ROLE)
                return;

            // The account is fetched fresh by Nummer, so any account field not copied below, such
            // as SEPA, MINUS_GUTSCHRIFT, ProblemFlag or LKZ, keeps the value read from ExternFibu.
            Dralalio.UACommonUD.Konten.CPersonenkonto pk = null;
            switch (_ManagementRoleModel)
            {
                case ManagementRoleModels.DEBITOR_ROLE:
                    pk = ExternFibu.Konten.GetPersonenkonto(Nummer, UAManagement.CAbgleich.KontoTyp.Debitor);
                    break;
                case ManagementRoleModels.KREDITOR_ROLE:
                    pk = ExternFibu.Konten.GetPersonenkonto(Nummer, UAManagement.CAbgleich.KontoTyp.Kreditor);
                    break;
            }

            // The in-memory fields overwrite the fetched account before it is exported or edited;
            // the address goes into the Kontakt sub-object.
            pk.Bezeichung = KurzBez;
            pk.STEUERNR = SteuerNr;
            pk.U_ST_ID = U_St_ID;
            pk.W_IDNR = W_IDNR;
            pk.KundenNr = KundenNr;
            pk.UkNr = m_nUKNr;

            pk.WorkflowId = m_WorkflowId;
            pk.WorkflowName = m_WorkflowName;
            pk.EnableWFNotes = m_Enable_WFNOTES;
            pk.ALT_BU_KONTO = _nALT_BU_KONTO;

            pk.FirmenBez = FirmenBez;
            pk.Kontakt.Strasse = Strasse;
            pk.Kontakt.PLZ_AN = PLZ;
            pk.Kontakt.Ort = Ort;
            pk.Kontakt.Postfach = Postfach;
            pk.Kontakt.Tel1 = Tel1;
            pk.Kontakt.Tel2 = Tel2;
            pk.Kontakt.Fax = Fax;
            pk.Kontakt.EMail = EMail;
            pk.MND_NAME = MND_Name;
            pk.MND_STRASSE = MND_Strasse;
            pk.MND_PLZ_AN = MND_PLZ;
            pk.MND_ORT = MND_Ort;
            pk.MND_POSTFACH = MND_Postfach;
            pk.MND_RNR_MUSTER = MND_RNR_Muster;
            pk.MND_13B = MND_13b;
            pk.MND_EU = MND_EU;
            pk.MND_LKZ = MND_LKZ;

            pk.BLZ = BLZ1;
            pk.BANKKONTO = BankKonto1;
            pk.IBAN = IBAN1;
            pk.BLZ2 = BLZ2;
            pk.BANKKONTO2 = BankKonto2;
            pk.IBAN2 = IBAN2;
            pk.BIC1 = BIC1;
            pk.BIC2 = BIC2;

            // With single export available, the account is edited only after a successful export;
            // a failed export shows a message box and leaves the account unedited.
            if (true == ExternFibu.CanExportSinglePK)
            {
                if (false == ExternFibu.ExportSingle(pk))
                {
                    MessageBox.Show("Fehler beim Export des Personenkontos!", "Personenkonten-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                    ExternFibu.Konten.Edit(pk);
            }
            else
            {
                ExternFibu.Konten.Edit(pk);
            }
        }
        #endregion Methoden

    }
    #endregion ManagementData
}
