/*
 * Subclass of SearchReport for the checked-out documents overview. Both of its search-table
 * factories build a SuchSysTabCheckOutOverview and pass the user context, with false as the final
 * argument. The normal search hands over the caller's result columns, data filter and custom SQL,
 * capped at the user's VIEW_MAXTREFFER. The revision search replaces the filters with a single SQL
 * condition on the document's UID_BASE.
 */
using System;
using System.ComponentModel;
using Dralalio.Context;
using Dralalio.Viewer.Controls.SearchReportCtrl;
using common_cs;
using UAManagement.Archiv;

namespace SearchReportCtrl
{
    public class SearchReportCheckedOut : SearchReport
    {
        private System.ComponentModel.IContainer components;

        public SearchReportCheckedOut()
            : base()
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }


        protected override common_cs.SuchTabTypedExt CreateSuchTabTyped(UAManagement.Archiv.FelderbeschrBase[] resultColumns, System.Tuple<UAManagement.Archiv.FelderbeschrBase, string>[] dataFilter, string customSQLFilter)
        {
            return new SuchSysTabCheckOutOverview(resultColumns, dataFilter, customSQLFilter, this.Context.UserContext.Data.VIEW_MAXTREFFER,
                this.m_bSearchLastRevisionDocs, this.Context.UserContext,false);
            
        }

        protected override SuchTabTypedExt CreateSysSuchTabForRevison(UAManagement.Archiv.FelderbeschrBase[] resultColumns, string docUIDBase)
        {
            // Single quotes are doubled so the value stays inside the SQL literal, and null
            // becomes an empty string; for example a'b yields SYS_SUCHTAB.UID_BASE='a''b'.
            string revisionFilter = "SYS_SUCHTAB.UID_BASE='" + (docUIDBase ?? string.Empty).Replace("'", "''") + "'";
            // In the argument position where the normal search passes m_bSearchLastRevisionDocs,
            // this always passes true, and no data filter is given.
            return new SuchSysTabCheckOutOverview(resultColumns, null, revisionFilter, this.Context.UserContext.Data.VIEW_MAXTREFFER, true,
                this.Context.UserContext,false);

        }


        /// <summary>
        /// The body is empty, so the base class's completion logic does not run for this control.
        /// </summary>
        protected override void OnSearchCompleted()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
