/*
 * Workflow activity that runs the same user-filing steps as BenutzerAblage but has no Description
 * property, is edited through BenutzerAblageDesigner2 and is shown under the display name
 * "BenutzerAblage". At run time it resolves the recipient code, updates the SYS_DMS_JOBS row keyed
 * by the workflow instance id and refreshes the index through CWFDataHelper. It then deletes this
 * instance's WFSTEPS rows. Validation of Kuerzel happens in CacheMetadata, and Execute does
 * nothing beyond console output when no system data is found.
 */
using System;
using Dralalio;
using System.Data.Odbc;
using System.Data;
using System.Activities;
using common_cs;
using Types;
using System.ComponentModel;
using System.Drawing;

namespace ActivityLib
{
    /// <summary>
    /// The toolbox bitmap is looked up relative to BenutzerAblage, so both activities show the same
    /// icon.
    /// </summary>
    [ToolboxBitmap(typeof(BenutzerAblage), "ua30w_klein.bmp")]
    [Designer(typeof(BenutzerAblageDesigner2))]
    public class BenutzerAblage2 : NativeActivity
    {
        public BenutzerAblage2()
        {
            // The validation message in CacheMetadata uses this display name, so it reads the same
            // as for BenutzerAblage.
            DisplayName = "BenutzerAblage";
        }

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

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            // An empty Kuerzel becomes a validation error that the designer shows before the
            // workflow runs.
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
            
            
            // CW supplies sender, connection string and MandNr; when it is null the database steps
            // are skipped.
            CWFData CW = CWFDataHelper.GetSystemVar(context);
         
            if (CW != null)
            {
                // The comparison goes through ToUpper, so any casing of the placeholder is
                // replaced by CW.Absender.
                if (sKuerzel.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
                    sKuerzel = CW.Absender;

                OdbcConnection Con = new OdbcConnection();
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

                // Positional ODBC parameters: the values added below must match WFMODUL, STATUS,
                // AN, EmpfaengerArt, WFCOMPLETEDSTATUS and then ID, in that order.
                OdbcCommand CMD = new OdbcCommand("UPDATE SYS_DMS_JOBS SET WFMODUL = ?, STATUS = ?, AN = ?, EmpfaengerArt = ?, WFCOMPLETEDSTATUS = ? WHERE ID = ?", Con);
                // A MandNr of -1 forces the module to Unides regardless of Modul.
                if (CW.MandNr == -1)
                    if (enmModul != AblageTyp.Unides)
                        enmModul = AblageTyp.Unides;

                CMD.Parameters.AddWithValue("", (int)enmModul);
                CMD.Parameters.AddWithValue("", (int)JobStatus.Completed); //Status = Completed (4), as in GruppenAblage
                CMD.Parameters.AddWithValue("", sKuerzel);

                //wird auf AN gesetzt
                //1 - Behörde 0-Mitarbeiter
                CMD.Parameters.AddWithValue("", 0);

                // A null code is turned into '' so the WFCOMPLETEDSTATUS parameter is never null.
                if (string.IsNullOrEmpty(WFStatusCode))
                    WFStatusCode = string.Empty;

                CMD.Parameters.AddWithValue("", WFStatusCode);
                // The WHERE ID value is the workflow instance Guid as a string.
                CMD.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                CMD.ExecuteNonQuery();

                try
                {
                    CMD.ExecuteNonQuery();
                    // Runs on the same connection; any exception in this block is caught, so
                    // control continues to the WFSTEPS delete.
                    CWFDataHelper.UpdateIndex(context, CW, Con);
                }
                catch (Exception)
                {                    
                }

                context.WorkflowInstanceId.ToString();
                // Emptying the parameter list lets the command be reused for the delete with one
                // parameter.
                CMD.Parameters.Clear();

                // Deletes this workflow instance's step rows after the job update.
                CMD.CommandText = "delete from WFSTEPS where WF_ID=?";
                CMD.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                CMD.ExecuteNonQuery();

                // The connection is closed only when it is still open.
                if (Con.State == ConnectionState.Open)
                {
                    Con.Close();
                }
            }
        }

        protected override bool CanInduceIdle
        {
            get { return true; }
        }
    }
}
