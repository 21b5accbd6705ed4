/*
 * Provides a begin/end picker for a time range. Two date editors hold the begin and end days, two
 * drop-downs hold times on a half-hour grid, and a check box switches the range to all-day. The
 * begin list always runs from 00:00 to 23:30. SetTimeComboEnd rebuilds the end list as half-hour
 * steps from a start time, and tags each item with a CTagInfo that tells cbTimeEnd_ValueChanged
 * whether and how to move the end date. The change handlers trigger one another, so the m_b flags
 * are set around programmatic changes to stop one handler undoing another's work. Initialize fills
 * the time lists; until it runs they are empty.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.Stellvertreter
{
    /// <summary>
    /// Results are read through DateTimeBegin and DateTimeEnd, which join each date editor's
    /// calendar day with the selected time. ValueChanged is raised after the handlers have finished
    /// adjusting the editors.
    /// </summary>
    public class TimeLineCtrl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Custom TimeSpan format with an escaped colon, so 9 h 30 min gives "09:30". It builds the
        /// item labels and is also the search text TimelineFindSetValue uses, so both uses must
        /// keep the same format.
        /// </summary>
        const string sTimeSpanFormat = "hh\\:mm";

        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbeHoleDay;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbTimeEnd;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbTimeBegin;
        /// <summary>
        /// Its date part is the range's end day. Its value is overwritten whenever udteVon changes,
        /// and the end-time handler may move it to the next day.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor udteBis;
        /// <summary>
        /// Its date part is the range's begin day. It is also the anchor day for the end-time list
        /// built in SetTimeComboEnd.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor udteVon;
        private Infragistics.Win.Misc.UltraLabel lblEndet;
        private Infragistics.Win.Misc.UltraLabel lblBeginnt;

        public event EventHandler<EventArgs> ValueChanged;
        /// <summary>
        /// Raises ValueChanged with the given sender; every caller in this class passes the control
        /// itself and empty EventArgs.
        /// </summary>
        protected void OnValueChanged(Object sender, EventArgs args )
        {
            if (ValueChanged != null)
            {
                ValueChanged(sender, args );
            }
        }

        /// <summary>
        /// Only shows or hides the all-day check box. A box that is already checked keeps its
        /// effect on HoleDay and the time lists while hidden.
        /// </summary>
        [Category("Verhalten"),
         DefaultValue(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool EnableHoleDay
        {
            get { return m_bEnableHoleDay; }
            set 
            {
                m_bEnableHoleDay = value;
                cbeHoleDay.Visible = m_bEnableHoleDay;
            }
        }

        /// <summary>
        /// False while the check box does not exist yet, otherwise its checked state. When true,
        /// DateTimeEnd ends the range at 23:59:59.
        /// </summary>
        public bool HoleDay
        {
            get 
            {
                var bState = (cbeHoleDay is null) ? false : cbeHoleDay.Checked;
                return bState;
            }
        }

        [Category("Beschriftung"),
         DefaultValue("Ganztägig"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string HoleDayLabel
        {
            get { return cbeHoleDay.Text; }
            set { cbeHoleDay.Text = value; }
        }

        /// <summary>
        /// Begin day from udteVon with the hour and minute of the selected begin item and zero
        /// seconds, e.g. day D with 08:30 selected gives D 08:30:00. With no selection the editor
        /// value is returned as it is.
        /// </summary>
        [Category("Daten"), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public DateTime DateTimeBegin
        {
            get 
            {
                DateTime dtOnly = (DateTime)udteVon.Value;
                if (cbTimeBegin.SelectedItem != null)
                {
                    TimeSpan ts = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;
                    DateTime dtFinal = new DateTime(dtOnly.Year, dtOnly.Month, dtOnly.Day, ts.Hours, ts.Minutes, 0);
                    return dtFinal;
                }
                else return dtOnly;
            }
        }

        /// <summary>
        /// Joins the end day and end time the same way as DateTimeBegin. When all-day is checked,
        /// both lists have been reset to 00:00, so a one-day all-day range runs from 00:00:00 to
        /// 23:59:59.
        /// </summary>
        [Category("Daten"), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public DateTime DateTimeEnd
        {
            get 
            {
                DateTime dtOnly = (DateTime)udteBis.Value;
                if (cbTimeEnd.SelectedItem != null)
                {
                    TimeSpan ts = (TimeSpan)cbTimeEnd.SelectedItem.DataValue;
                    // The seconds of this TimeSpan are kept below, so an all-day end comes
                    // back as 23:59:59.
                    if( HoleDay ) ts = new TimeSpan(23, 59, 59);
                    DateTime dtFinal = new DateTime(dtOnly.Year, dtOnly.Month, dtOnly.Day, ts.Hours, ts.Minutes, ts.Seconds);
                    return dtFinal;
                }
                else return dtOnly;
            }
        }

        [Category("Beschriftung"),
         DefaultValue("Beginnt :"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string BeginLabel
        {
            get { return lblBeginnt.Text; }
            set
            {
                lblBeginnt.Text = value;
            }
        }

        [Category("Beschriftung"),
         DefaultValue("Endet :"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string EndLabel
        {
            get { return lblEndet.Text; }
            set
            {
                lblEndet.Text = value;
            }
        }

        /// <summary>
        /// Begin and end dates and times saved when the all-day box is checked and restored when it
        /// is unchecked; created on first use and then reused.
        /// </summary>
        CSnapshot m_snapshot = null;
        /// <summary>
        /// Last begin time offered. SetTimeComboBegin stops adding half-hour steps once it reaches
        /// this value, giving 48 items from 00:00.
        /// </summary>
        TimeSpan m_tsMaxHours = new TimeSpan(23, 30, 0);
        /// <summary>
        /// When true, cbTimeEnd_ValueChanged leaves udteBis alone but still raises ValueChanged. It
        /// is set while udteBis_ValueChanged rebuilds the end list.
        /// </summary>
        bool m_bIgnoreCheckedChanged = false;
        /// <summary>
        /// When true, udteBis_ValueChanged skips its list rebuild. It is set around code that moves
        /// udteBis itself.
        /// </summary>
        bool m_bTriggeredByDateTimeField = false;
        /// <summary>
        /// When true, cbTimeBegin_ValueChanged does not rebuild the end list. It is set while the
        /// all-day branch loads both lists.
        /// </summary>
        bool m_bFromSnapShot = false;
        /// <summary>
        /// Set when the end-date drop-down opens, and cleared by udteBis_ValueChanged once it has
        /// reacted to a same-day pick.
        /// </summary>
        bool m_bUserChanged = false;
        bool m_bEnableHoleDay = true;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Setting Font after InitializeComponent gives the control its own font instead of taking
        /// the font inherited from its parent.
        /// </summary>
        public TimeLineCtrl()
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// True disables both date editors and both time lists. The all-day box stays enabled, and
        /// unchecking it enables the time lists again.
        /// </summary>
        public void SetReadOnly(bool bState )
        {
            udteVon.Enabled = !bState;
            udteBis.Enabled = !bState;
            cbTimeBegin.Enabled = !bState;
            cbTimeEnd.Enabled = !bState;
        }

        /// <summary>
        /// With no arguments, the range starts today at the next half hour after now and ends 30
        /// minutes later. If either argument is given, both must be, because both .Value are read.
        /// A time that is not on the half-hour grid is not found in the list, so the first item is
        /// selected instead.
        /// </summary>
        public void Initialize( DateTime? BeginDateTime = null, DateTime? EndDateTime = null)
        {
            DateTime dtNow = DateTime.Now;
          
            if (!BeginDateTime.HasValue && !EndDateTime.HasValue)
            {
                udteVon.Value = dtNow;
                udteBis.Value = dtNow;
                udteVon.MinDate = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day);
                udteBis.MinDate = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day);
                // Round always moves forward: 10:10 becomes 10:30 and 10:30 becomes 11:00. From
                // 23:30 on it lands on 00:00 of the next day, while both dates stay today.
                dtNow = Round(dtNow);
                TimeSpan tsBeginning = new TimeSpan(dtNow.Hour, dtNow.Minute, 0);
                SetTimeComboBegin(cbTimeBegin, TimeSpan.Zero, tsBeginning);
                // The end list starts at the selected begin item and selects begin + 30 min; e.g.
                // begin 10:30 selects "11:00 (30 Minuten)".
                SetTimeComboEnd(  (TimeSpan) cbTimeBegin.SelectedItem.DataValue , tsBeginning.Add(new TimeSpan(0, 30, 0)), true );
            }
            else
            {
                DateTime dtEnteredBegin = BeginDateTime.Value;
                // Only the date part goes into the editor; the time is carried by the begin list.
                udteVon.Value = new DateTime(dtEnteredBegin.Year, dtEnteredBegin.Month, dtEnteredBegin.Day);
                udteVon.MinDate = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day);
                udteBis.MinDate = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day);
                TimeSpan tsBegin = new TimeSpan(BeginDateTime.Value.Hour, BeginDateTime.Value.Minute, 0);
                TimeSpan tsEnd = new TimeSpan(EndDateTime.Value.Hour, EndDateTime.Value.Minute, 0);

                bool bWithDiff = false;
                SetTimeComboBegin(cbTimeBegin, TimeSpan.Zero, tsBegin);
                TimeSpan tsDiff = EndDateTime.Value - BeginDateTime.Value;

                 TimeSpan tsTemp = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;

                // A span of a day or more builds the end list from 00:00 with plain labels. A
                // shorter span builds it from the begin time with difference labels. For example,
                // 10:00 to 12:00 on the next day is 26 h, so that end list runs from 00:00 to
                // 23:30 with plain labels.
                if (tsDiff.TotalHours >= 24)
                {
                    bWithDiff = false;
                    tsTemp = TimeSpan.Zero;

                }
                else
                {
                    bWithDiff = true;
                }
                SetTimeComboEnd(tsTemp, tsEnd, bWithDiff);
                // Guard so that setting the end date does not make udteBis_ValueChanged rebuild
                // the end list just built.
                this.m_bTriggeredByDateTimeField = true;
                dtEnteredBegin = EndDateTime.Value;
                udteBis.Value = new DateTime(dtEnteredBegin.Year, dtEnteredBegin.Month, dtEnteredBegin.Day);
                m_bTriggeredByDateTimeField = false;

                // Both times at midnight, or an end at 23:59:59 (what DateTimeEnd returns for
                // all-day), is read back as all-day. Checking the box saves the loaded values and
                // resets both lists to 00:00.
                if (tsBegin.Equals(TimeSpan.Zero) && tsEnd.Equals(TimeSpan.Zero))
                    cbeHoleDay.Checked = true;
                else
                    if(EndDateTime.Value.Hour == 23 && EndDateTime.Value.Minute == 59 && EndDateTime.Value.Second == 59)
                {
                    cbeHoleDay.Checked = true;
                }
            }
        }

        /// <summary>
        /// Rounds a minute count up to the next multiple of 30 and leaves exact multiples
        /// unchanged: 0 → 0, 15 → 30, 45 → 60. A result of 60 becomes an extra hour in the TimeSpan
        /// constructor.
        /// </summary>
        public Int32 Round( int nMinutes )
        {
            int nRoundBase = 30;
            int nRest = 0;
            int nQuotient = Math.DivRem(nMinutes, nRoundBase, out nRest);
            if (nRest > 0)
            {
                nMinutes = nMinutes + (nRoundBase - nRest);
            }
            return nMinutes;
        }

        /// <summary>
        /// Label for an end item's distance from the start. Under an hour it shows whole minutes,
        /// e.g. "30 Minuten"; otherwise it shows hours, which are fractional for half hours and
        /// formatted with the current culture.
        /// </summary>
        string GetDiffString(TimeSpan ts)
        {
            string sDiffString = "";
            if (ts.TotalHours < 1)
                sDiffString = string.Format("{0} Minuten", ts.TotalMinutes);
            else
                sDiffString = string.Format("{0} Stunden", ts.TotalHours); 
            return sDiffString;
        }


        /// <summary>
        /// Refills cbe with a first item at tsBegin and then one item every 30 minutes until
        /// m_tsMaxHours is reached; from 00:00 that gives 00:00 through 23:30. Each item's value is
        /// the TimeSpan and its text is hh:mm.
        /// </summary>
        void SetTimeComboBegin(UltraComboEditor cbe, TimeSpan tsBegin, TimeSpan tsToSelect)
        {
            cbe.Items.Clear();
            TimeSpan tsTemp = tsBegin;
            ValueListItem vlTemp = new ValueListItem(tsTemp, tsTemp.ToString(sTimeSpanFormat));
            cbe.Items.Add( vlTemp );
            while (tsTemp < m_tsMaxHours )
            {
                TimeSpan tsDummy = tsTemp.Add(new TimeSpan(0, 30, 0));
                vlTemp = new ValueListItem(tsDummy, tsDummy.ToString(sTimeSpanFormat));
                vlTemp.Tag = 0;
                cbe.Items.Add( vlTemp );
                tsTemp = tsDummy;
            }
            TimelineFindSetValue(cbe, tsToSelect);
        }

        /// <summary>
        /// A new begin date moves the end date to the same value and raises the end date's minimum
        /// to that day. It then reruns the end-time handler, so an end item past midnight moves the
        /// end date to the following day.
        /// </summary>
        private void udteVon_ValueChanged(object sender, EventArgs e)
        {
            DateTime dtvon = (DateTime)udteVon.Value;
            DateTime dtStart = new DateTime(dtvon.Year, dtvon.Month, dtvon.Day, 0, 0, 0);
            udteBis.MinDate = dtStart;
            udteBis.Value = udteVon.Value;
            cbTimeEnd_ValueChanged(cbTimeEnd, new EventArgs());

            OnValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// Applies the selected end item's tag to the end date. An item past midnight sets udteBis
        /// to the begin day plus one, with the udteBis rebuild suppressed. A same-day item in
        /// difference mode sets udteBis back to udteVon. Items in plain mode leave the end date
        /// alone. When nothing is selected, nothing happens and no event is raised.
        /// </summary>
        private void cbTimeEnd_ValueChanged(object sender, EventArgs e)
        {
            if (cbTimeEnd.SelectedItem != null)
            {
                if (!m_bIgnoreCheckedChanged)
                {
                    CTagInfo cti = (CTagInfo)cbTimeEnd.SelectedItem.Tag;
                    System.Console.WriteLine("MustChange : {0} - NewDay : {1}", cti.MustChange, cti.NewDay);
                    if (cti.MustChange && cti.NewDay)
                    {
                        DateTime dtvon = (DateTime)udteVon.Value;
                        m_bTriggeredByDateTimeField = true;
                        udteBis.Value = dtvon.AddDays(1);
                        m_bTriggeredByDateTimeField = false;
                    }
                    else
                        if (cti.MustChange && !cti.NextDayMode)
                            udteBis.Value = udteVon.Value;
                }
                OnValueChanged(this, new EventArgs());

            }
        }

        /// <summary>
        /// Unlike Round(int), this always moves forward to the next half hour, even from an exact
        /// one: 10:00 → 10:30, 10:10 → 10:30, 10:30 → 11:00. Seconds are kept.
        /// </summary>
        DateTime Round(DateTime source )
        {
            DateTime result = source;
            int nRoundBase = 30;
            int nRest = 0;
            int nQuotient = Math.DivRem(source.Minute, nRoundBase, out nRest);
            if (nRest > 0)
            {
                result = source.AddMinutes(nRoundBase - nRest);
            }
            else
            {
                result = source.AddMinutes(nRoundBase);
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the end list as 48 half-hour items starting at tsBegin on the begin day. With
        /// bWithDiff, each label carries its distance from the start; from 22:00 that is 22:00 (0
        /// Minuten), 22:30 (30 Minuten), 23:00 (1 Stunden) and so on up to 21:30 of the next day.
        /// Items from midnight on are tagged NewDay. Without bWithDiff, labels are plain times and
        /// no item moves the end date.
        /// </summary>
        void SetTimeComboEnd(TimeSpan tsBegin, TimeSpan tsToSelect, bool bWithDiff )
        {
            cbTimeEnd.Items.Clear();

            System.Console.WriteLine("Begin : {0} Stunden  {1} Minuten", tsBegin.Hours, tsBegin.Minutes);


            TimeSpan tsTemp = tsBegin;
            DateTime dtvon = (DateTime)udteVon.Value;
            DateTime dtDtime = new DateTime (dtvon.Year, dtvon.Month, dtvon.Day, tsBegin.Hours, tsBegin.Minutes, 0 );
            DateTime dtTemp = (DateTime)udteVon.Value;
            DateTime dtDummy = new DateTime(dtDtime.Ticks);
            bool bNextDay = false;
            // Hier werden die Differenzen gebildet -> 15 Minuten 2 Stunden postiv negativ 
            TimeSpan tsDiff = dtTemp - dtDummy;
            TimeSpan tsDiffSpan = new TimeSpan( dtDummy.Ticks);
            // The first item's minutes are rounded up to the half-hour grid, so a start of 10:15
            // shows as 10:30.
            TimeSpan tsCompound = new TimeSpan(tsTemp.Hours, Round(tsTemp.Minutes), 0);

            ValueListItem vlTemp = null;
            CTagInfo cti = new CTagInfo();

            if ( bWithDiff )
            {
                vlTemp = new ValueListItem(tsCompound, string.Format("{0} (0 Minuten)", tsCompound.ToString(sTimeSpanFormat)));
                cti.NewDay = bNextDay; cti.MustChange = true; cti.NextDayMode = false;
            }
            else
            {
                vlTemp = new ValueListItem(tsCompound, string.Format("{0}", tsCompound.ToString(sTimeSpanFormat)));
                cti.NewDay = false; cti.MustChange = false; cti.NextDayMode = true;
            }
            vlTemp.Tag = cti ;

            cbTimeEnd.Items.Add(vlTemp);
            // The loop runs while the last item is at most 23 h after the start, so its final pass
            // adds the item 23 h 30 min later.
            dtTemp = dtDtime.AddHours(23);
         
          
            while (dtDummy <= dtTemp)
            {
                TimeSpan tsDummy = tsTemp.Add(new TimeSpan(0, 30, 0));
                dtDummy = dtDummy.AddMinutes(30);
                // Sobald der Tag um ist muss dies gekennzeichnet werden -> es wird nachfolgend 
                // um Mitternacht ein neuen Tag eingeleitet
                if (dtDummy.Date > dtDtime.Date)
                {
                    bNextDay = true;
                }

                tsDiff = dtDummy - dtDtime;
                // tsDiff.Hours drops whole days, which never occur here because the largest
                // distance is 23 h 30 min.
                tsDiffSpan = new TimeSpan(tsDiff.Hours, Round(tsDiff.Minutes), 0);
                tsCompound = new TimeSpan(dtDummy.Hour, dtDummy.Minute, 0);

                 cti = new CTagInfo();
                if (bWithDiff)
                {
                    vlTemp = new ValueListItem(tsCompound, string.Format("{0} ({1})", tsCompound.ToString(sTimeSpanFormat), GetDiffString(tsDiffSpan)));
                    cti.MustChange = true; cti.NewDay = bNextDay; cti.NextDayMode = false;
                }
                else
                {
                    vlTemp = new ValueListItem(tsCompound, string.Format("{0}", tsCompound.ToString(sTimeSpanFormat)));
                    cti.MustChange = true; cti.NewDay = false; cti.NextDayMode = true;
                }
                vlTemp.Tag = cti; 
               cbTimeEnd.Items.Add(vlTemp);

                tsTemp = tsDummy;
            }

                // Selects the wanted end time, or the first item if it is absent, then runs the
                // end handler directly so the end date follows the selected item's tag.
                TimelineFindSetValue(cbTimeEnd, tsToSelect);
            cbTimeEnd_ValueChanged(cbTimeEnd, new EventArgs() );
        }

        
        /// <summary>
        /// Looks the time up by its hh:mm text. When FindString returns -1 the first item is
        /// selected instead, so a time off the grid becomes the list's start.
        /// </summary>
        void TimelineFindSetValue( UltraComboEditor cbe, TimeSpan ts)
        {
            int nIndex = cbe.FindString(ts.ToString(sTimeSpanFormat));
            cbe.SelectedIndex = (nIndex == -1) ? 0 : nIndex;
        }

        /// <summary>
        /// A new begin time rebuilds the end list from that time with begin + 30 min selected.
        /// Difference labels are kept only while the current range is under 24 h. The rebuild is
        /// skipped during the all-day reset, so the 00:00 end list built there is not replaced.
        /// </summary>
        private void cbTimeBegin_ValueChanged(object sender, EventArgs e)
        {
            if (!m_bFromSnapShot)
            {
                TimeSpan tsTemp = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;
                SetTimeComboEnd(tsTemp, tsTemp.Add(new TimeSpan(0, 30, 0)), IsInRange());
            }

            OnValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// Checking saves the current dates and times, disables the time lists and resets both to
        /// 00:00 with a plain end list; unchecking restores the saved values. NextDayMode is saved
        /// inverted so it can be passed straight back as SetTimeComboEnd's bWithDiff.
        /// </summary>
        private void cbeHoleDay_CheckedChanged(object sender, EventArgs e)
        {
            if (cbeHoleDay.Checked)
            {
                if (m_snapshot == null)
                    m_snapshot = new CSnapshot();
                m_snapshot.BeginDate = (DateTime)udteVon.Value;
                m_snapshot.Begin = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;
                m_snapshot.EndDate = (DateTime)udteBis.Value;
                m_snapshot.End = (TimeSpan)cbTimeEnd.SelectedItem.DataValue;
                CTagInfo cti = (CTagInfo)cbTimeEnd.SelectedItem.Tag;
                m_snapshot.NextDayMode = !cti.NextDayMode;


                cbTimeBegin.Enabled = false;
                cbTimeEnd.Enabled = false;
                m_bFromSnapShot = true;
                // m_bFromSnapShot keeps cbTimeBegin_ValueChanged from building its own end list in
                // between.
                SetTimeComboBegin(cbTimeBegin, TimeSpan.Zero, TimeSpan.Zero);
                SetTimeComboEnd(TimeSpan.Zero, TimeSpan.Zero, false);
                m_bFromSnapShot = false;
            }
            else
            {
                if (m_snapshot != null)
                {
                    // Order matters: setting udteVon resets udteBis, so the saved end date is
                    // written only afterwards. The end list is also rebuilt before its saved time
                    // is selected.
                    udteVon.Value = m_snapshot.BeginDate;
                    TimelineFindSetValue(cbTimeBegin, m_snapshot.Begin);
                    udteBis.Value = m_snapshot.EndDate;
                    m_bTriggeredByDateTimeField = true;
                    SetTimeComboEnd(m_snapshot.Begin, m_snapshot.Begin, m_snapshot.NextDayMode);
                    m_bTriggeredByDateTimeField = false;
                    TimelineFindSetValue(cbTimeEnd, m_snapshot.End);
                }
                cbTimeBegin.Enabled = true;
                cbTimeEnd.Enabled = true;
            }
        }

        /// <summary>
        /// Does nothing except raise ValueChanged while the guard flag is set. A later end date
        /// rebuilds the end list from 00:00 of the begin day and reselects the previous end time,
        /// using difference labels only if the combined range is under 24 h.
        /// m_bIgnoreCheckedChanged stops the end handler from moving the end date again during the
        /// rebuild.
        /// </summary>
        private void udteBis_ValueChanged(object sender, EventArgs e)
        {
            DateTime dtvon = (DateTime)udteVon.Value;
            DateTime dtBis = (DateTime)udteBis.Value;

            if (!m_bTriggeredByDateTimeField)
            {
                if (dtvon < dtBis)
                {
                    TimeSpan tsBis = TimeSpan.Zero;
                    if( cbTimeEnd.SelectedItem != null)
                        tsBis = (TimeSpan)cbTimeEnd.SelectedItem.DataValue;
                    m_bIgnoreCheckedChanged = true;
                    bool bWithDiff = false;
                    TimeSpan tsDiff;
                    TimeSpan tsBegin = TimeSpan.Zero;
                    if (cbTimeBegin.SelectedItem != null)
                        tsBegin = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;
                    DateTime dt1 = new DateTime(dtvon.Year, dtvon.Month, dtvon.Day, tsBegin.Hours, tsBegin.Minutes, 0);
                    DateTime dt2 = new DateTime(dtBis.Year, dtBis.Month, dtBis.Day, tsBis.Hours, tsBis.Minutes, 0);
                    if (dt2 < dt1)
                    {
                        System.Console.WriteLine("____Ende kleiner als Anfang___");
                    }

                    tsDiff = dt2 - dt1;
                    tsBegin = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;
                    if (tsDiff.TotalHours >= 24)
                    {
                        bWithDiff = false;

                    }
                    else
                    {
                        bWithDiff = true;
                    }
                    SetTimeComboEnd(TimeSpan.Zero, TimeSpan.Zero, bWithDiff);
                    TimelineFindSetValue(cbTimeEnd, tsBis);
                    m_bIgnoreCheckedChanged = false;
                }
                else
                {
                    if (cbTimeBegin.SelectedItem != null)
                    {
                        TimeSpan tsBegin = TimeSpan.Zero;
                        if (cbTimeBegin.SelectedItem != null)
                            tsBegin = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;
                        TimeSpan tsBis = TimeSpan.Zero;
                        if ( cbTimeEnd.SelectedItem != null)
                            tsBis = (TimeSpan)cbTimeEnd.SelectedItem.DataValue;

                        tsBis = (TimeSpan)cbTimeEnd.SelectedItem.DataValue;
                        // Days are compared by their short date text, so only the calendar day
                        // counts. Because m_bUserChanged is cleared here, the rebuild from the
                        // begin time happens once per drop-down opening.
                        if (dtvon.ToShortDateString().Equals(dtBis.ToShortDateString()))
                        {
                            if (m_bUserChanged)
                            {
                                m_bUserChanged = false;

                                TimeSpan tsDumBegin = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;
                                m_bIgnoreCheckedChanged = true;
                                SetTimeComboEnd(tsDumBegin, tsDumBegin.Add( new TimeSpan(0, 30, 0, 0)), true);
                                m_bIgnoreCheckedChanged = false;
                                TimelineFindSetValue(cbTimeEnd, tsBis);
                            }
                        }
                    }
                }
            }

            OnValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// Marks that the next same-day end date came through the drop-down; udteBis_ValueChanged
        /// consumes the mark.
        /// </summary>
        private void udteBis_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            m_bUserChanged = true;
        }

        private void udteBis_AfterDropDown(object sender, EventArgs e)
        {
 
        }

        /// <summary>
        /// Begin day joined with the selected begin time, or with midnight when no time is
        /// selected; seconds are always zero.
        /// </summary>
        System.DateTime GetBeginDate()
        {
            TimeSpan tsBegin = TimeSpan.Zero;
            if (cbTimeBegin.SelectedItem != null)
                tsBegin = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;

            DateTime dtVon = (DateTime)udteVon.Value;
            DateTime dt1 = new DateTime(dtVon.Year, dtVon.Month, dtVon.Day, tsBegin.Hours, tsBegin.Minutes, 0);
            return dt1;
        }


        /// <summary>
        /// Joins the end the same way, without the all-day 23:59:59 replacement that DateTimeEnd
        /// applies.
        /// </summary>
        System.DateTime GetEndDate()
        {
            TimeSpan tsEnd = TimeSpan.Zero;
            if (cbTimeEnd.SelectedItem != null)
                tsEnd = (TimeSpan)cbTimeEnd.SelectedItem.DataValue;

            DateTime dtBis = (DateTime)udteBis.Value;
            DateTime dt2 = new DateTime(dtBis.Year, dtBis.Month, dtBis.Day, tsEnd.Hours, tsEnd.Minutes, 0);
            return dt2;
        }

        /// <summary>
        /// When the end-date drop-down closes, an end item marked NewDay or an end before the begin
        /// shows a notice. It then reruns the end handler, which moves the end date to where the
        /// item's tag puts it.
        /// </summary>
        private void udteBis_AfterCloseUp(object sender, EventArgs e)
        {
            CTagInfo cti = (CTagInfo)cbTimeEnd.SelectedItem.Tag;
            if ( cti.NewDay || GetEndDate() < GetBeginDate() )
            {
                MessageBox.Show("Das von Ihnen eingegebene Ende liegt vor dem Begin", "Enddatum", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                cbTimeEnd_ValueChanged(cbTimeEnd, new EventArgs());
            }

        }

        /// <summary>
        /// Whether the range from the selected begin to the selected end, each on its own day, is
        /// shorter than 24 hours; negative ranges count as shorter. The result chooses difference
        /// labels in SetTimeComboEnd.
        /// </summary>
        bool IsInRange()
        {

            TimeSpan tsEnd = TimeSpan.Zero;
            if (cbTimeEnd.SelectedItem != null)
                tsEnd = (TimeSpan)cbTimeEnd.SelectedItem.DataValue;

            TimeSpan tsBegin = TimeSpan.Zero;
            if (cbTimeBegin.SelectedItem != null)
                tsBegin = (TimeSpan)cbTimeBegin.SelectedItem.DataValue;
            DateTime dtvon = (DateTime)udteVon.Value;
            DateTime dtBis = (DateTime)udteBis.Value;
            DateTime dt1 = new DateTime(dtvon.Year, dtvon.Month, dtvon.Day, tsBegin.Hours, tsBegin.Minutes, 0);
            DateTime dt2 = new DateTime(dtBis.Year, dtBis.Month, dtBis.Day, tsEnd.Hours, tsEnd.Minutes, 0);
            bool bWithDiff = false;
            if ((dt2 - dt1).TotalHours >= 24)
            {
                bWithDiff = false;

            }
            else
                bWithDiff = true;
            return bWithDiff;

        }

        private void udteBis_AfterEnterEditMode(object sender, EventArgs e)
        {
        }

        private void udteBis_CausesValidationChanged(object sender, EventArgs e)
        {
     
        }

        private void cbTimeEnd_SelectionChangeCommitted(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Disposes the component container when disposing; the child editors are in Controls and
        /// are released by the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the seven child controls, sets their positions and initial texts, and wires the
        /// change handlers. The time lists stay empty until Initialize.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbeHoleDay = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbTimeEnd = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cbTimeBegin = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.udteBis = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.udteVon = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.lblEndet = new Infragistics.Win.Misc.UltraLabel();
            this.lblBeginnt = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.cbeHoleDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeBegin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udteBis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udteVon)).BeginInit();
            this.SuspendLayout();
            // 
            // cbeHoleDay
            // 
            this.cbeHoleDay.Location = new System.Drawing.Point(465, 12);
            this.cbeHoleDay.Name = "cbeHoleDay";
            this.cbeHoleDay.Size = new System.Drawing.Size(82, 20);
            this.cbeHoleDay.TabIndex = 5;
            this.cbeHoleDay.Text = "Ganztägig";
            this.cbeHoleDay.CheckedChanged += new System.EventHandler(this.cbeHoleDay_CheckedChanged);
            // 
            // cbTimeEnd
            // 
            this.cbTimeEnd.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cbTimeEnd.Location = new System.Drawing.Point(327, 39);
            this.cbTimeEnd.Name = "cbTimeEnd";
            this.cbTimeEnd.Size = new System.Drawing.Size(132, 21);
            this.cbTimeEnd.TabIndex = 4;
            this.cbTimeEnd.SelectionChangeCommitted += new System.EventHandler(this.cbTimeEnd_SelectionChangeCommitted);
            this.cbTimeEnd.ValueChanged += new System.EventHandler(this.cbTimeEnd_ValueChanged);
            // 
            // cbTimeBegin
            // 
            this.cbTimeBegin.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cbTimeBegin.Location = new System.Drawing.Point(327, 12);
            this.cbTimeBegin.Name = "cbTimeBegin";
            this.cbTimeBegin.Size = new System.Drawing.Size(132, 21);
            this.cbTimeBegin.TabIndex = 2;
            this.cbTimeBegin.ValueChanged += new System.EventHandler(this.cbTimeBegin_ValueChanged);
            // 
            // udteBis
            // 
            this.udteBis.AutoFillDate = Infragistics.Win.UltraWinMaskedEdit.AutoFillDate.MonthAndYear;
            this.udteBis.Location = new System.Drawing.Point(144, 38);
            this.udteBis.Name = "udteBis";
            this.udteBis.Size = new System.Drawing.Size(177, 21);
            this.udteBis.TabIndex = 3;
            this.udteBis.ValueChanged += new System.EventHandler(this.udteBis_ValueChanged);
            this.udteBis.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.udteBis_BeforeDropDown);
            this.udteBis.AfterDropDown += new System.EventHandler(this.udteBis_AfterDropDown);
            this.udteBis.AfterCloseUp += new System.EventHandler(this.udteBis_AfterCloseUp);
            this.udteBis.AfterEnterEditMode += new System.EventHandler(this.udteBis_AfterEnterEditMode);
            this.udteBis.CausesValidationChanged += new System.EventHandler(this.udteBis_CausesValidationChanged);
            // 
            // udteVon
            // 
            this.udteVon.AutoFillDate = Infragistics.Win.UltraWinMaskedEdit.AutoFillDate.MonthAndYear;
            this.udteVon.Location = new System.Drawing.Point(144, 12);
            this.udteVon.Name = "udteVon";
            this.udteVon.Size = new System.Drawing.Size(177, 21);
            this.udteVon.TabIndex = 1;
            this.udteVon.ValueChanged += new System.EventHandler(this.udteVon_ValueChanged);
            // 
            // lblEndet
            // 
            this.lblEndet.Location = new System.Drawing.Point(11, 39);
            this.lblEndet.Name = "lblEndet";
            this.lblEndet.Size = new System.Drawing.Size(100, 21);
            this.lblEndet.TabIndex = 14;
            this.lblEndet.Text = "Endet : ";
            // 
            // lblBeginnt
            // 
            this.lblBeginnt.Location = new System.Drawing.Point(11, 15);
            this.lblBeginnt.Name = "lblBeginnt";
            this.lblBeginnt.Size = new System.Drawing.Size(100, 21);
            this.lblBeginnt.TabIndex = 13;
            this.lblBeginnt.Text = "Beginnt : ";
            // 
            // TimeLineCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.cbeHoleDay);
            this.Controls.Add(this.cbTimeEnd);
            this.Controls.Add(this.cbTimeBegin);
            this.Controls.Add(this.udteBis);
            this.Controls.Add(this.udteVon);
            this.Controls.Add(this.lblEndet);
            this.Controls.Add(this.lblBeginnt);
            this.Name = "TimeLineCtrl";
            this.Size = new System.Drawing.Size(547, 73);
            ((System.ComponentModel.ISupportInitialize)(this.cbeHoleDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeBegin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udteBis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udteVon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Values saved by cbeHoleDay_CheckedChanged before the all-day reset. NextDayMode holds the
    /// inverse of the end item's tag, i.e. whether difference labels were on.
    /// </summary>
    class CSnapshot
    {
        public System.DateTime BeginDate { get; set; }
        public System.TimeSpan Begin { get; set; }
        public System.DateTime EndDate { get; set; }
        public System.TimeSpan End { get; set; }
        public bool NextDayMode { get; set; }

        public CSnapshot()
        {
        }
    }

     /// <summary>
     /// Flags stored in each end item's Tag by SetTimeComboEnd and read by cbTimeEnd_ValueChanged,
     /// cbeHoleDay_CheckedChanged and udteBis_AfterCloseUp.
     /// </summary>
     public class CTagInfo
     {
         /// <summary>
         /// True for items from midnight after the begin day onward, and set only in difference
         /// mode; selecting one moves the end date to the next day.
         /// </summary>
         public bool NewDay { get; set; }
         /// <summary>
         /// Whether selecting the item may move the end date; false only for the first item of a
         /// plain list.
         /// </summary>
         public bool MustChange { get; set; }
         /// <summary>
         /// True for every item of a list built with plain labels; such items never move the end
         /// date.
         /// </summary>
         public bool NextDayMode { get; set; }

         public CTagInfo()
         {
         }
     }
}
