/*
 * Holds the settings of one notify escalation as a data contract: subject, message, sender, To and
 * CC receivers, SMTP choice, and flags for workflow data, addressing mode and queued mail.
 * NotifyEscalationAction.Save writes each property to a WFNOTIFY_ESCALATION column and Load reads
 * them back.
 */
using System;
using System.Data.Odbc;
using System.Runtime.Serialization;


using UAManagement.Server;
using Dralalio;
using UAManagement;
using UAManagement.WorkflowManagment;
using UAManagement.Helpers;
using UAManagement.Jobs;

namespace Types.Escalation
{
    [DataContract]
    public class NotifyEscalationData
    {
        #region Properties


        /// <summary>
        /// Escalation ID; the Data setter does not copy it, so Create reads it directly and assigns
        /// a new GUID when it is empty.
        /// </summary>
        [DataMember]
        public String ID
        {
            get;
            set;
        }

        [DataMember]
        public String Subject
        {
            get;
            set;
        }

        [DataMember]
        public String Message
        {
            get;
            set;
        }

        [DataMember]
        public ReceiverType CCReceiveTyp
        {
            get;
            set;
        }

        [DataMember]
        public String CC
        {
            get;
            set;
        }

        [DataMember]
        public ReceiverTypeSimple FromReceiveTyp
        {
            get;
            set;
        }

        [DataMember]
        public String From
        {
            get;
            set;
        }

        [DataMember]
        public ReceiverType ToReceiveTyp
        {
            get;
            set;
        }

        /// <summary>
        /// ';'-separated entries read according to ToReceiveTyp: tags or user IDs, group names, or
        /// plain addresses.
        /// </summary>
        [DataMember]
        public String To 
        {
            get;
            set;
        }

        [DataMember]
        public bool UseStandardSMTP
        {
            get;
            set;
        }

        /// <summary>
        /// Used by Execute only when UseStandardSMTP is false.
        /// </summary>
        [DataMember]
        public SMTPSettingsInfo SMTPSettingInfo
        {
            get;
            set;
        }

        [DataMember]
        public bool IncludeWFData
        {
            get;
            set;
        }

        [DataMember]
        public bool ExecuteAsSammelMail
        {
            get;
            set;
        }

        [DataMember]
        public EmailAdressingFormat.AdressingTypes TO_AdressingType
        {
            get;
            set;
        }
        #endregion

        #region Constructors

        public NotifyEscalationData()
        {

        }
        #endregion

    }
}
