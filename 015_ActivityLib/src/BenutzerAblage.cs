/*
 * Workflow activity that files a DMS job to a user. At run time it resolves the recipient code and
 * opens an ODBC connection from the workflow's system data. It then updates the SYS_DMS_JOBS row
 * whose ID is the workflow instance id with module, completed status, recipient, recipient kind
 * and completion status code. After that it refreshes the index through CWFDataHelper and deletes
 * this instance's WFSTEPS rows. Kuerzel is checked at design time in CacheMetadata, and no
 * database work happens when no system data is found.
 */
using System;
using System.Activities;
using common_cs;
using System.Data.Odbc;
using System.Data;
using Dralalio;
using Types;
using System.ComponentModel;
using System.Drawing;

namespace ActivityLib
{
    /// <summary>
    /// The designer supplies the editing surface in the workflow designer, and the toolbox bitmap
    /// is a named resource looked up relative to this type.
    /// </summary>
    [ToolboxBitmap(typeof(BenutzerAblage), "ua30w_klein.bmp")]
    [Designer(typeof(BenutzerAblageDesigner))]
    public class BenutzerAblage : NativeActivity
    {
        #region Parameters 
        
        /// <summary>
        /// Working copy of Kuerzel, overwritten at the start of each Execute and possibly replaced
        /// by the sender.
        /// </summary>
        [Browsable(false)]
        private string sKuerzel = string.Empty;
      
        [Browsable(false)]
        [RequiredArgument]
        public string Kuerzel { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public AblageTyp Modul { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public string WFStatusCode { get; set; }
        
        [Browsable(false)]
        public UAManagement.FENSAREX.UserInfo Description { get; set; }
        #endregion Parameters

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            // An empty Kuerzel is reported as a validation error while metadata is cached, so the
            // designer flags the activity before it ever runs.
            if (string.IsNullOrEmpty(Kuerzel))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, Resource.RS_Kuerzel_Empty));
            }
        } //protected override void CacheMetadata(NativeActivityMetadata metadata)

        protected override void Execute(NativeActivityContext context)
        {
            sKuerzel = Kuerzel;
            AblageTyp enmModul = Modul;
      

            Console.WriteLine("Benutzerablage : {0}", sKuerzel);
            
            
            // CW carries the workflow's system values (sender, connection string, MandNr); a null
            // result skips every database step.
            CWFData CW = CWFDataHelper.GetSystemVar(context);
         
            if (CW != null)
            {
                // The placeholder is matched case-insensitively, so "SystemVar.Absender" also
                // resolves to CW.Absender.
                if (sKuerzel.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
                    sKuerzel = CW.Absender;

                OdbcConnection Con = new OdbcConnection();
                // The connection string comes from the system data, and the connection is closed
                // at the end only if it is open.
                Con.ConnectionString = CW.UnidesConnStr;
                try
                {
                    Con.Open();
                }
                catch (Exception)
                {

                }


                if (sKuerzel.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
                    sKuerzel = CW.Absender;

                // ODBC binds ? markers by position and ignores parameter names, so the
                // AddWithValue calls below must follow the column order WFMODUL, STATUS, AN,
                // EmpfaengerArt, WFCOMPLETEDSTATUS, ID.
                OdbcCommand CMD = new OdbcCommand("UPDATE SYS_DMS_JOBS SET WFMODUL = ?, STATUS = ?, AN = ?, EmpfaengerArt = ?, WFCOMPLETEDSTATUS = ? WHERE ID = ?", Con);
                // A MandNr of -1 forces the module to Unides whatever Modul says.
                if (CW.MandNr == -1)
                    if (enmModul != AblageTyp.Unides)
                        enmModul = AblageTyp.Unides;

                // The enum is stored as its integer value.
                CMD.Parameters.AddWithValue("", (int)enmModul);
                CMD.Parameters.AddWithValue("", (int)JobStatus.Completed); //Status = Completed (4), as in GruppenAblage
                CMD.Parameters.AddWithValue("", sKuerzel);

                //wird auf AN gesetzt
                //1 - Behörde 0-Mitarbeiter
                CMD.Parameters.AddWithValue("", 0);

                // A null status code becomes an empty string, so WFCOMPLETEDSTATUS receives ''
                // rather than a null parameter.
                if (string.IsNullOrEmpty(WFStatusCode))
                    WFStatusCode = string.Empty;

                CMD.Parameters.AddWithValue("", WFStatusCode);
                // The job row is keyed by the workflow instance Guid in its string form.
                CMD.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                CMD.ExecuteNonQuery();

                try
                {
                    CMD.ExecuteNonQuery();
                    // UpdateIndex reuses the same connection; any exception in this block is
                    // caught, so the WFSTEPS delete still runs.
                    CWFDataHelper.UpdateIndex(context, CW, Con);
                }
                catch (Exception)
                {                    
                }

                context.WorkflowInstanceId.ToString();
                // Clearing the parameters lets the same command object run the delete with its
                // single positional parameter.
                CMD.Parameters.Clear();

                // Removes the step records of this workflow instance once the job has been filed.
                CMD.CommandText = "delete from WFSTEPS where WF_ID=?";
                CMD.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                CMD.ExecuteNonQuery();

                if (Con.State == ConnectionState.Open)
                {
                    Con.Close();
                }
            }
        }

        /// <summary>
        /// Declares that this activity may let the workflow go idle.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get { return true; }
        }


            
       
    } //public class BenutzerAblage : NativeActivity
} //namespace ActivityLib
