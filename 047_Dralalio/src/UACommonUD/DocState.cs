using System;
using System.Text;
using UAManagement.Capture;
using System.Data.Odbc;
using System.Windows.Forms;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Definiert den Status eines Dokumentes.
    /// </summary>
    public class DocState : ICloneable, IEquatable<DocState>
    {
        #region private vars

        /// <summary>
        /// Five independent enum parts. Clone, Equals, GetHashCode, ToString and both database
        /// mappings each list all five, so a new part must be added to every one of them.
        /// </summary>
        private ArchivingState _ArchivingState;
        private ExportingState _ExportingState;
        private EditingState _EditingState;
        private ThumbSLightState _SignalLightState;
        private SEPA_State _SepaState;

        #endregion

        #region ctor
        /// <summary>
        /// Initialisiert den Status 
        /// sowohl für ArchivingState und 
        /// ExportState und Editstate mit 
        /// CSTAT.NONE.
        /// Setzt SEPAState auf UNDEFINED.
        /// </summary>
        public DocState()
        {
            _ArchivingState = Dralalio.UACommonUD.ArchivingState.NONE;
            _ExportingState = Dralalio.UACommonUD.ExportingState.NONE;
            _EditingState = Dralalio.UACommonUD.EditingState.NONE;
            _SignalLightState = ThumbSLightState.NONE;
            _SepaState = SEPA_State.UNDEFINED;
        }
        /// <summary>
        /// Initialisiert den Status 
        /// sowohl für ArchivingState und 
        /// ExportState und EditState
        /// </summary>
        /// <param name="archivingState"></param>
        /// <param name="exportingState"></param>
        /// <param name="editingState"></param>
        public DocState(ArchivingState archivingState, ExportingState exportingState
            , EditingState editingState, ThumbSLightState signalLightState, SEPA_State sepaState)
        {
            _ArchivingState = archivingState;
            _ExportingState = exportingState;
            _EditingState = editingState;
            _SignalLightState = signalLightState;
            _SepaState = sepaState;
        }
        /// <summary>
        /// Initialisiert den Status.
        /// Setzt SEPAState auf UNDEFINED.
        /// </summary>
        /// <param name="archivingState"></param>
        /// <param name="exportingState"></param>
        /// <param name="editingState"></param>
        /// <param name="signalLightState"></param>
        public DocState(ArchivingState archivingState, ExportingState exportingState
            , EditingState editingState, ThumbSLightState signalLightState)
        {
            _ArchivingState = archivingState;
            _ExportingState = exportingState;
            _EditingState = editingState;
            _SignalLightState = signalLightState;
            _SepaState = SEPA_State.UNDEFINED;
        }
        #endregion

        /// <summary>
        /// Der aktuelle ArchivingState.
        /// </summary>
        public ArchivingState ArchivingState
        {
            get { return _ArchivingState; }
            set { _ArchivingState = value; }
        }
        /// <summary>
        /// Der aktuelle ExportingState.
        /// </summary>
        public ExportingState ExportingState
        {
            get { return _ExportingState; }
            set { _ExportingState = value; }
        }
        /// <summary>
        /// Der aktuelle EditingState.
        /// </summary>
        public EditingState EditingState
        {
            get { return _EditingState; }
            set { _EditingState = value; }
        }
        /// <summary>
        /// Das aktuelle SignalLightState(STAT_ICON)
        /// </summary>
        public ThumbSLightState SignalLightState
        {
            get { return _SignalLightState; }
            set { _SignalLightState = value; }
        }

        #region ICloneable Members
        /// <summary>
        /// Erstellt ein geclontes Objekt.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every field is an enum, so copying them gives a fully independent instance.
            DocState retVal = new DocState();
            retVal._ArchivingState = this._ArchivingState;
            retVal._EditingState = this._EditingState;
            retVal._ExportingState = this._ExportingState;
            retVal._SignalLightState = this._SignalLightState;
            retVal._SepaState = this._SepaState;
            return retVal;
        }
        #endregion

        #region IEquatable<DocState> Members

        /// <summary>
        /// Überprüft, ob zwei Objekte Equal sind.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(DocState other)
        {
            if (other == null)
                return false;

            // Compares all five fields. GetHashCode uses the same set, so equal states hash alike;
            // keep the two in step.
            if (other._ArchivingState == this._ArchivingState
                && other._EditingState == this._EditingState
                && other._ExportingState == this._ExportingState
                && other._SignalLightState == this._SignalLightState 
                && other._SepaState == this._SepaState)
                return true;

            return false;
        }
        /// <summary>
        /// Die HashCode für das Objekt.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // XOR of the five field hashes. Change it together with Equals.
            return this._ArchivingState.GetHashCode()
                ^ this._EditingState.GetHashCode()
                ^ this._ExportingState.GetHashCode()
                ^ this._SignalLightState.GetHashCode()
                ^ this._SepaState.GetHashCode();
        }

        /// <summary>
        /// Überprüft, ob zwei Objekte Equal sind.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null argument yields false, because this instance is never null.
            if (obj == null)
                return base.Equals(obj);

            // An argument of any other type yields false.
            if (!(obj is DocState))
                return false;
            else
                return Equals(obj as DocState);
        }

        /// <summary>
        /// Die QueryString für diese Klasse.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Writes one line per field, each ending in a line break, so the text ends with a
            // newline.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(string.Format("ArchivingState: {0}", _ArchivingState.ToString()));
            stringBuilder.AppendLine(string.Format("EditingState: {0}", _EditingState.ToString()));
            stringBuilder.AppendLine(string.Format("ExportingState: {0}", _ExportingState.ToString()));
            stringBuilder.AppendLine(string.Format("SignalLightState: {0}", _SignalLightState.ToString()));
            stringBuilder.AppendLine(string.Format("SEPAState: {0}", _SepaState.ToString()));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// State des Dokumentes, welches
        /// Ergebnis des Datenabgleich mit einem Onlinesystem ist
        /// </summary>
        public SEPA_State SepaState
        {
            get { return _SepaState; }
            set { _SepaState = value; }
        }
        #endregion


        #region Methoden

        /// <summary>
        /// Methode zum erstellen einer DocState Instanz aus einer Instanz von <see cref="CDocumentData"/>
        /// </summary>
        /// <param name="data">CDocumentData Instanz die als Datenquelle herangezogen werden soll</param>
        /// <returns></returns>
        public static DocState GetFromCDocumentData(CDocumentData data) 
        {
            // Only the value 1 counts as exported, and any other flag value reads as not exported.
            // For example, FIBU 1 and DMS 0 give FIBU_EXPORTED. This never yields NONE, so the
            // result can always be written back by SaveDocState2DB.
            ExportingState exportingState = ExportingState.NOT_EXPORTED;
            if (data.STAT_EXP_FIBU == 1 && data.STAT_EXP_DMS == 1)
                exportingState = ExportingState.DMS_FIBU_EXPORTED;
            else if (data.STAT_EXP_FIBU == 1)
                exportingState = ExportingState.FIBU_EXPORTED;
            else if (data.STAT_EXP_DMS == 1)
                exportingState = ExportingState.DMS_EXPORTED;

            // The other columns are cast without a check, so an int with no matching enum member
            // passes through as that plain number.
            return new DocState((ArchivingState)data.STAT_ARC, exportingState,
                (EditingState)data.STAT_GESP, (ThumbSLightState)data.SIGNAL_STATE,
                (SEPA_State)data.SEPA_STATE);
        }

        /// <summary>
        /// Methode zum Schreiben des übergebenen DocState in die DB
        /// </summary>
        /// <param name="docState">DocState Instanz</param>
        /// <param name="sHeftID">Heft zu dem der DocState gehört</param>
        /// <param name="con">Existente DB Verbindung</param>
        /// <returns>Anzahl der betroffenen Datensätze</returns>
        public static int SaveDocState2DB(DocState docState, string sHeftID
            , OdbcConnection con) 
        {
            int retVal = 0;
            try
            {
                // An open connection is reused. A closed one is opened here and left open, so the
                // caller still owns and closes it.
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                // ODBC binds the ? markers by position, not by name. The parameters below must
                // therefore be added in exactly this column order, with the heft ID last for the
                // WHERE clause.
                const string SQL = "UPDATE SYS_DMS_HEFT SET \r\nSTAT_ARC = ?,\r\nSTAT_EXP_FIBU = ?,\r\nSTAT_EXP_DMS = ?,"
                    + "\r\nSTAT_GESP = ?,\r\nSIGNAL_STATE = ?,\r\nSEPA_STATE = ?\r\nWHERE ID = ?";

                using (OdbcCommand cmd = new OdbcCommand(SQL, con))
                {
                    // States are stored as their int values, so renumbering an enum member changes
                    // what is written and what GetFromCDocumentData reads back.
                    cmd.Parameters.AddWithValue("", (int)docState.ArchivingState);

                    bool StatExFibu = false;
                    bool StatExDms = false;

                    // ExportingState is split into the two flag columns. DMS_FIBU_EXPORTED writes
                    // 1 and 1, and NOT_EXPORTED writes 0 and 0.
                    switch (docState.ExportingState)
                    {
                        // NONE has no column form, so nothing is written and -1 is returned. A
                        // DocState from the parameterless constructor always ends here.
                        case ExportingState.NONE:
                            return -1;

                        case ExportingState.NOT_EXPORTED:
                            break;

                        case ExportingState.FIBU_EXPORTED:
                            StatExFibu = true;
                            break;

                        case ExportingState.DMS_EXPORTED:
                            StatExDms = true;
                            break;

                        case ExportingState.DMS_FIBU_EXPORTED:
                            StatExFibu = true;
                            StatExDms = true;
                            break;
                        // An undefined enum value returns -3 without touching the database.
                        default:
                            return -3;
                    }

                    int iExBit1 = Convert.ToInt32(StatExFibu);
                    int iExBit2 = Convert.ToInt32(StatExDms);

                    cmd.Parameters.AddWithValue("", iExBit1);
                    cmd.Parameters.AddWithValue("", iExBit2);
                    cmd.Parameters.AddWithValue("", (int)docState.EditingState);
                    cmd.Parameters.AddWithValue("", (int)docState.SignalLightState);
                    cmd.Parameters.AddWithValue("", (int)docState.SepaState);

                    cmd.Parameters.AddWithValue("", sHeftID);
                    // Returns the number of rows updated, which is 0 when no row has this ID.
                    retVal = cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                // Any exception while opening or executing is reported as -1, the same value that
                // NONE returns.
                retVal = -1;
            }
            return retVal;
        }

        #endregion
    }
}
