/*
 * Dialog that turns a start day, hour, minute, repeat count and period into a list of appointment
 * times. The constructor fills the hour, minute and period lists and stops the date picker going
 * before now. The OK handler builds the start time, rejects it if already past, then steps forward
 * once per repeat by the chosen period. It stores the result in Termine before setting
 * DialogResult.OK, so callers should read Termine only after an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public partial class DlgWiedervorlageAdd : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel DlgWiedervorlageAdd_Fill_Panel;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.Misc.UltraButton ubtnOK;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWiedervorlageAdd_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private DateTimePicker uccAm;
        private ComboBox uceUhr;
        private ComboBox cmbPeriode;
        private ComboBox uceMin;
        private NumericUpDown edAnz;


        #region Properties

        /// <summary>
        /// Null until OK succeeds; then holds the start time first, followed by one entry per
        /// repeat, so its length is edAnz.Value + 1.
        /// </summary>
        public System.DateTime[] Termine
        {
            get
            {
                return _Termine;
            }

            set
            {
                _Termine = value;
            }
        }

        #endregion

        private System.DateTime[] _Termine = null;

        /// <summary>
        /// Used as a modulus when building the minute list, so it must not be zero.
        /// </summary>
        private int _MinutenModolo = 15;

        public DlgWiedervorlageAdd()
        {
            this.InitializeComponent();

            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            
            // --------------------------------------------

            for (int i = 0; i < 24; i++){
                // Two-digit strings that the OK handler parses back to ints, so list index equals
                // hour.
                uceUhr.Items.Add(i.ToString("00"));
            }

            uceUhr.SelectedIndex = 0;

            // --------------------------------------------

            for (int i = 0; i < 60; i++){
                // Keeps only multiples of the step: with 15 the list is 00, 15, 30, 45.
                int t = i % _MinutenModolo;
                if (t == 0)
                    uceMin.Items.Add(i.ToString("00"));
            }

            uceMin.SelectedIndex = 0;

            // --------------------------------------------

            cmbPeriode.Items.Add("täglich");
            cmbPeriode.Items.Add("monatlich");
            cmbPeriode.Items.Add("jährlich");
            // Index 1 selects "monatlich"; the OK handler switches on this text, so these labels
            // must match its case labels exactly.
            cmbPeriode.SelectedIndex = 1;

            // --------------------------------------------

            uccAm.MinDate = DateTime.Now;
        }

        private void ubtnOk_Click(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(uccAm.Text)) {
                MessageBox.Show("Das Startdatum wurde nicht gesetzt.", "Datum", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            try {
                DateTime d;
                // Only the date part of d is used; the time comes from the two combo boxes.
                if (!DateTime.TryParse(uccAm.Value.ToString(), out d)) {
                    throw new Exception("Das DateTime.TryParse schlug fehl.");
                }
                int hour;
                // Items come from the constructor's "00" strings, so parsing succeeds and the
                // ignored result is harmless.
                int.TryParse(uceUhr.SelectedItem.ToString(), out hour);

                int minute;
                int.TryParse(uceMin.SelectedItem.ToString(), out minute);

                DateTime startDate = new DateTime(d.Year, d.Month, d.Day, hour, minute, 0);

                var NOW = DateTime.Now;
                // Example: at 14:20, today at 14:15 is rejected while 14:30 is accepted.
                if (startDate.Ticks < NOW.Ticks) {
                    MessageBox.Show("Der Termin liegt in der Vergangenheit.", "Datum", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                List<DateTime> ret = new List<DateTime>();
                ret.Add(startDate);    // Startdatum vorn einfügen!

                var currDate = startDate;
                // With 0 repeats only the start time is returned. Each step starts from the
                // previous date, so monthly from Jan 31 in a non-leap year gives Feb 28, then Mar
                // 28, because AddMonths clamps to the month's last day.
                for (int i = 0; i < edAnz.Value; i++) {
                    switch (cmbPeriode.Text) {
                        case "täglich":
                            currDate = currDate.AddDays(1.0);
                            break;
                        case "monatlich":
                            currDate = currDate.AddMonths(1);
                            break;
                        case "jährlich":
                            currDate = currDate.AddYears(1);
                            break;
                    }

                    ret.Add(currDate);
                }

                Termine = ret.ToArray();

                // Setting DialogResult closes the modal dialog; the early returns and the catch
                // keep it open for correction.
                this.DialogResult = DialogResult.OK;
            } catch (Exception ex) {
                MessageBox.Show(this, string.Format("Der Termin kann nicht hinzugefügt werden. {0}{1}", Environment.NewLine, ex.Message));
            }
        }

        /// <summary>
        /// Attached to the fill panel's Paint event in InitializeComponent; does nothing.
        /// </summary>
        private void DlgWiedervorlageAdd_Fill_Panel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void uceUhr_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void uceMin_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void uccAm_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
