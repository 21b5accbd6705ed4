using System;

namespace UAManagement.Jobs
{
    /// <summary>
    /// Basis Information Class für einen Job.
    /// </summary>
    public class JSJobInfo : IManageInfo
    {
        public JSJobInfo()
        {
            
        }

        /// <summary>
        /// JOBS -> ID
        /// </summary>
        public string ID { get; set; }

        public int MandNr { get; set; }

        public int Kanzlei { get; set; }

        public int BetriebNr { get; set; }

        public string FolderID { get; set; }
        
        /// <summary>
        /// SYS_MANDANT -> OWNER_CODE 
        /// </summary>
        public string CompanyId { get; set; }
        
        /// <summary>
        /// JOBS -> FREIGABE UD = 1 UC = 2
        /// </summary>
        public int WfModul { get; set; }

        /// <summary>
        /// JOBS -> N_AGENZ
        /// </summary>
        public string ZielARO { get; set; }
        /// <summary>
        /// JOBS -> STATUS
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// JOBS -> INFO
        /// </summary>
        public string Info { get; set; }
        
        /// <summary>
        /// JOBS -> KUERZEL
        /// </summary>
        public string UserId { get; set; }
        
        /// <summary>
        /// JOBS -> EMPF
        /// </summary>
        public string An { get; set; }


        /// <summary>
        /// Job -> sendebuero ## JOBS -> EMPF_ART
        /// </summary>
        public int EmpfaengerArt { get; set; }
        
        /// <summary>
        /// Job -> Datum ## JOBS -> DATUM
        /// </summary>
        public DateTime Erstellt { get; set; }
        
        /// <summary>
        /// JOBS -> BETREFF
        /// </summary>
        public string Betreff { get; set; }

        public string SECURITYTOKEN { get; set; }
        
        public string EXTMETADATA { get; set; }
        
        public string NEXTWORKFLOW { get; set; }

        public Server.WCFServerType SERVERTYP { get; set; }
        
        public string SERVER_ID { get; set; }
        
        public string WF_ID { get; set; }
        
        public string WFCOMPLETEDSTATUS { get; set; }
        
        public int SOURCEMODUL { get; set; }

        public CManageError Error { get; set; }

        public int TRYCOUNT { get; set; }

        public DateTime TRYCOUNT_TIMESTAMP { get; set; }

        public bool IS_RUECKFRAGE { get; set; }

        public string RUECKFRAGE_FROM { get; set; }

        public string RUECKFRAGE_FROM_FULLNAME { get; set; }

        public Int64 PK_NR { get; set; }

        public int AUTO_JOB_CONTAINER_TYPE { get; set; }

        public int AUTO_JOB_TYPE { get; set; }

        public int CONTAINS_XRECHNUNG { get; set; }

        public int IS_LIEFERSCHEIN { get; set; }
    }

    
}
