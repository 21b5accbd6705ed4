/*
 * Shows one button per origin info, each labelled with its page positions and the first entry's
 * origin name, so the user can pick which origin to open. The constructor sets up a CSysOrigin on
 * a folder under the user context's temp directory, and FormClosing disposes it. Each button
 * carries its info in Tag, and a click passes that info's Origin_Id to the CSysOrigin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.UACommonUD;

namespace Dralalio.UACommonDlg
{
    public partial class DlgOrigins : Form
    {
        private UACommonUD.SysOriginInfos[] _sysOriginInfos = null;

        private CUserContext _userContext = null;

        /// <summary>
        /// Lives from the constructor until FormClosing disposes it, so each button click in
        /// between uses the same instance.
        /// </summary>
        CSysOrigin _sysOrigins = null;


        public DlgOrigins(UACommonUD.SysOriginInfos[] sysOriginInfos, CUserContext userContext)
        {
            InitializeComponent();

            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._sysOriginInfos = sysOriginInfos;
            this._userContext = userContext;

            string sPath = Path.Combine(_userContext.Data.DEF_TMP, "Orginale", "UV");
            _sysOrigins = new UACommonUD.CSysOrigin(sPath);
            this.FormClosing += new FormClosingEventHandler(DlgOrigins_FormClosing);

            int nTavOrder = 0;

            // Buttons are 23 pixels high and placed 25 apart, so their tops run 3, 28, 53 and so
            // on; the panel's AutoScroll handles lists taller than the panel.
            int nButtonTopPos = 3;
            foreach (var info in this._sysOriginInfos)
            {
                Infragistics.Win.Misc.UltraButton btn = new Infragistics.Win.Misc.UltraButton();

                btn.Location = new Point(3, nButtonTopPos);
                nButtonTopPos = nButtonTopPos + 25;
                btn.Name = "btn";
                btn.Tag = info;
                btn.Click += new EventHandler(btn_Click_Alternate);
                btn.Size = new Size(300, 23);
                btn.TabIndex = nTavOrder;
                btn.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;

                List<string> listPosStrings = new List<string>();
                listPosStrings.AddRange(this.GetPagePositionString(info));
                // Produces labels such as "Seite 1-3,5 (name)"; when Result is empty, the page
                // list is empty and the label ends in "(Nicht gesetzt)".
                btn.Text = "Seite " + string.Join(",", listPosStrings.ToArray()) +
                           string.Format(" ({0})",
                    info.Result.Length > 0 ? info.Result[0].OrginalName : "Nicht gesetzt");

                this.pForButtons.ClientArea.Controls.Add(btn);
            }
        }

        /// <summary>
        /// Collapses runs of consecutive Page_Pos values into ranges. For 1,2,3,5: at i=0, 1+1
        /// equals 2, so the run starts at 1. At i=1 the run continues. At i=2, 3+1 is not 5, so
        /// "1-3" is emitted. The last element is always emitted and gives "5", for a result of
        /// "1-3,5".
        /// </summary>
        private string[] GetPagePositionString(UACommonUD.SysOriginInfos infos)
        {
            int nStartPos = -1;

            List<string> result = new List<string>();

            for (int i = 0; i < infos.Result.Length; ++i)
            {
                if (i + 1 < infos.Result.Length)
                {
                    if (infos.Result[i].Page_Pos + 1 == infos.Result[i + 1].Page_Pos)
                    {
                        if (nStartPos == -1)
                            nStartPos = infos.Result[i].Page_Pos;
                    }
                    else
                    {
                        result.Add(this.SetEntryAndStartPos(infos.Result[i], ref nStartPos));
                    }
                }
                else
                {
                    result.Add(this.SetEntryAndStartPos(infos.Result[i], ref nStartPos));
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Ends the current run at info. It returns a single page when no run is open, or
        /// "start-end" when one is. It clears nStartPos so that the next run starts fresh.
        /// </summary>
        private string SetEntryAndStartPos(UACommonUD.SysOriginInfo info, ref int nStartPos)
        {
            string sEntry = string.Empty;

            if (nStartPos == -1)
            {
                sEntry = info.Page_Pos.ToString();
            }
            else
            {
                if (nStartPos == info.Page_Pos)
                    sEntry = info.Page_Pos.ToString();
                else
                    sEntry = nStartPos.ToString() + "-" + info.Page_Pos.ToString();

                nStartPos = -1;
            }

            return sEntry;
        }

        void DlgOrigins_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes the CSysOrigin created in the constructor.
            this._sysOrigins.Dispose();
        }

        private void btn_Click(object sender, EventArgs e)
        {
            Infragistics.Win.Misc.UltraButton btn = sender as Infragistics.Win.Misc.UltraButton;
            UACommonUD.SysOriginInfos info = btn.Tag as UACommonUD.SysOriginInfos;

            Console.WriteLine("OriginId : {0}", info.Origin_Id);

            UACommonUD.CPage.ShowOrigin(info.Origin_Id);
        }

        private void btn_Click_Alternate(object sender, EventArgs e)
        {
            Infragistics.Win.Misc.UltraButton btn = sender as Infragistics.Win.Misc.UltraButton;
            // Tag holds the SysOriginInfos assigned to this button in the constructor.
            UACommonUD.SysOriginInfos info = btn.Tag as UACommonUD.SysOriginInfos;

            Console.WriteLine("OriginId : {0}", info.Origin_Id);

            this._sysOrigins.ShowOrigin(info.Origin_Id);
        }
    }
}
