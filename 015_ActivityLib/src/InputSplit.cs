/*
 * Workflow activity that registers a split entry step for a user. At run time it resolves the
 * configured Kuerzel, replacing the sender placeholder with the sender from the workflow's system
 * data. It then records a workflow step of type "SplitErfassung" with a fresh id through
 * CWFDataHelper on one ODBC connection. Nothing is recorded when no system data is found.
 * GetStackIds supplies the numbers 1 to 30 as a list.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using System.Activities.Presentation.Metadata;
using System.Diagnostics.CodeAnalysis;

using Dralalio.ApproveService;
using Activities.Properties;
using Types;
using UAManagement.FENSAREX;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Data;

namespace ActivityLib
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
    [ToolboxBitmap(typeof(InputSplit), "ua30w_klein.bmp")]
    [Designer(typeof(InputSplitDesigner))]
    public class InputSplit : NativeActivity
    {
        [Browsable(false)]
        [RequiredArgument]
        public string Kuerzel { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public ExecutionType ExecutionTyp { get; set; }

        [Browsable(false)]
        public UserInfo Description { get; set; }

        public InputSplit()
        {
            // Default caption shown for the activity in the designer.
            DisplayName = "Belegkostenerfassung";
        }

        protected override void CacheMetadata(System.Activities.NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // Validation fails for a null or empty Kuerzel.
            if (string.IsNullOrEmpty(Kuerzel))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, Resource.RS_Kuerzel_Empty));
            }
        }

        protected override void Execute(NativeActivityContext context)
        {
            string sEgecutionTyp = "SplitErfassung";
            // Format "N" gives 32 hex digits without hyphens; a new id is created on each
            // execution.
            string sFreigabeInstanzId = Guid.NewGuid().ToString("N");
            string sKuerzel = Kuerzel;
            ExecutionType execType = ExecutionTyp;

            CWFData data = CWFDataHelper.GetSystemVar(context);
            if (data != null)
            {
                OdbcConnection conn = new OdbcConnection(data.UnidesConnStr);
                // Exceptions from Open are caught and discarded, so SetWorkflowStep is still
                // called.
                try
                {
                    conn.Open();
                }
                catch
                {

                }
                // Absender gefunden?
                if (sKuerzel.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
                {
                    // Ersetze Kuerzel mit Bediener
                    sKuerzel = data.Absender;
                }
                // The step is written while the connection opened above is still in use; the
                // connection is closed only afterwards.
                CWFDataHelper.SetWorkflowStep(context, data, sKuerzel, sEgecutionTyp, 0, sFreigabeInstanzId, execType, conn);
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Declares that the activity may let the workflow go idle.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Builds a new list on each call holding 1, 2, … 30, thirty values in ascending order.
        /// </summary>
        public ObservableCollection<int> GetStackIds()
        {
            ObservableCollection<int> lstRet = new ObservableCollection<int>();
            for (int i = 1; i <= 30; i++)
            {
                lstRet.Add(i);
            }

            return lstRet;
        }
    }
}
