using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace UAManagement.Fibu
{
    /// <summary>
    /// PDF-Anmerkungen/Notiz
    /// </summary>
    [DebuggerDisplay("UID={UID}, POS = {POS}, KUERZEL={KUERZEL}, CREATED={CREATED}, LAST_EDITED={LAST_EDITED}, ANNOTEXT={ANNOTEXT}, FULLNAME={FULLNAME}")]
    public class SysERechAnnoInfoView : SysXRechAnnoInfo
    {
        /// <summary>
        /// Name des Benutzers basierend auf die Datenbank Tabelle Benutzer,
        /// In der Tabelle Benutzer sind Benutzerkürzel und Benutzer-Fullname eingetragen.
        /// </summary>
        public string FULLNAME { get; set; }

        public SysERechAnnoInfoView() { }
        /// <summary>
        /// This copies every base property, including Error. FULLNAME stays null until it is set
        /// separately.
        /// </summary>
        public SysERechAnnoInfoView(SysXRechAnnoInfo info)
        {
            ANNOTEXT = info.ANNOTEXT;
            CREATED = info.CREATED;
            ID = info.ID;
            KUERZEL = info.KUERZEL;
            LAST_EDITED = info.LAST_EDITED;
            X_RECH_POSITION_ID = info.X_RECH_POSITION_ID;
            Error = info.Error;
        }
    }

    /// <summary>
    /// Paging format for SysERechAnnoInfo view
    /// </summary>
    [DebuggerDisplay("Results = {Results.Length}, Error = {Error}")]
    [Serializable]
    public class SysERechAnnoInfosView
    {
        /// <summary>
        /// This is a public field, not a property. The constructor sets it to an empty array, so it
        /// is never null unless a caller assigns null.
        /// </summary>
        public SysERechAnnoInfoView[] Results;
        public CManageError Error { get; set; }

        public SysERechAnnoInfosView()
        {
            // Starting with an empty array lets error returns be enumerated without a null check.
            Results = new SysERechAnnoInfoView[0];
        }
    }

    /// <summary>
    /// PDF-Anmerkungen/Notiz
    /// </summary>
    [DebuggerDisplay("ID={ID}, UID={UID}, POS_ID={POS_ID}, KUERZEL={KUERZEL}, CREATED={CREATED}, LAST_EDITED={LAST_EDITED}, ANNOTEXT={ANNOTEXT}")]
    [DataContract]  
    public class SysXRechAnnoInfo
    {
       
        /// <summary>
        /// Die eindeutige ID der alleinen Notiz.
        /// Primär-Schlüssel in der Datenbank.
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; } // lowercase camelCase = define own name

        /// <summary>
        /// Interne X_RECH_RECHNUNGEN-ID dient hier als Rechnungs-ID.
        /// </summary>
        [DataMember(Name = "positionId")]
        public string X_RECH_POSITION_ID { get; set; }

        /// <summary>
        /// Benutzer-Kürzel von dem die Notiz erstellt wurde.
        /// kann keine Leerzeichnen enthalten.
        /// </summary>
        [DataMember(Name = "createdBy")]
        public string KUERZEL { get; set; }

        /// <summary>
        /// Datum der Erstellung der Notiz von der Datenbank vergeben.
        /// Der Rückgabewert ist in deutscher Datumszeit,
        /// da er direkt an das Java weitergegeben wird,
        /// wo dann die Umwandlung geschieht.<br></br>
        /// Die Datensätze können miteinander verglichen werden, wenn die Datetime-Werte
        /// mit ToString(YYYY-mm-dd HH:ii:ss.FFF) verglichen werden. to string auf SQLite
        /// </summary>
        [DataMember(Name = "createdOn")]
        public DateTime CREATED { get; set; }

        /// <summary>
        /// Datum der letzten Änderung der Notiz.<br></br>
        /// Datum der Erstellung der Notiz von der Datenbank vergeben.
        /// Der Rückgabewert ist in deutscher Datumszeit,
        /// da er direkt an das Java weitergegeben wird,
        /// wo dann die Umwandlung geschieht.
        /// </summary>
        [DataMember(Name = "modifiedOn")]
        public DateTime LAST_EDITED { get; set; }

        /// <summary>
        /// Die Notiz wird in der Datenbank gespeichert.
        /// Es sind keine bestimmten Beschränkungen vorhanden.
        /// </summary>
        [DataMember(Name = "text")]
        public string ANNOTEXT { get; set; }

        /// <summary>
        /// Darüber können Fehler gemeldet werden.
        /// </summary>
        public CManageError Error { get; set; }

    }

    /// <summary>
    /// Paging format for GetByFilter_Stream
    /// </summary>
    [DebuggerDisplay("Results = {Results.Length}, Error = {Error}")]
    public class SysERechAnnoInfos
    {
        /// <summary>
        /// As in the view wrapper, this is a public field that starts as an empty array.
        /// </summary>
        public SysXRechAnnoInfo[] Results;
        public CManageError Error { get; set; }

        public SysERechAnnoInfos()
        {
            // Error paths return this object unchanged, so Results is then empty rather than null.
            Results = new SysXRechAnnoInfo[0];
        }
    }
}
