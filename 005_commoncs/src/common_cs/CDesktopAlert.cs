/*
 * Builds and shows a desktop alert that reports how many new items have arrived for an application
 * module. The constructor picks an icon and display name for the module, and prepares a bold
 * caption and a count text in the markup that FormatLink produces. It stores them in a window-info
 * object that Show later passes to the base alert, so Show works only on an alert built by this
 * constructor.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinSchedule;
using System;
using System.Collections.Generic;
using System.Drawing;
using UAManagement;

namespace common_cs
{
	public class CDesktopAlert : UltraDesktopAlert
    {
		public enum NotifierType
		{
			Dms = 1,
			Job = 2
		}

		private UltraDesktopAlertShowWindowInfo showWindowInfo;
		
		/// <summary>
		/// Placeholder {0} takes the text and {1} the font weight, which FormatLink(string, bool)
		/// fills with bold or normal.
		/// </summary>
		private static readonly string linkFormatString = "<span style=\"font-weight:{1}_x003B_\">{0}</span><br/><br/>";
		private static readonly string linkFormatStringMultiLine = "<span style=\"color:_x0023_{2}_x003B__x0020_font-weight:normal_x003B_\">{0}</span><br/><span style=\"color:_x0023_{3}_x003B_\">{1}</span><br/>";

		/// <summary>
		/// erzeugt einen Textstring der sich als Desktopalert Text eignet
		/// </summary>
		public static string FormatLink(string text, bool bold)
		{
			string bStr = bold ? "bold" : "normal";
			return String.Format(linkFormatString, text, bStr);
		}

		public static string FormatLink(string line1Text, string line2Text, Color line1ForeColor, Color line2ForeColor)
		{
			int argb1 = line1ForeColor.ToArgb();
			// The hex text comes from the full ARGB integer, so alpha is kept: opaque red
			// (0xFFFF0000) becomes "ffff0000", eight digits rather than six.
			string line1Color = line1ForeColor.ToArgb().ToString("x6");

			int argb2 = line2ForeColor.ToArgb();
			string line2Color = line2ForeColor.ToArgb().ToString("x6");

			return String.Format(linkFormatStringMultiLine, line1Text, line2Text, line1Color, line2Color);
		}

		/// <summary>
		/// Chooses between the item and job wording of the count text; the constructor always
		/// overwrites this default.
		/// </summary>
		private NotifierType _notifierTyp = NotifierType.Dms;
		public CDesktopAlert (UniarchModul modul, string sText, List<string> lstUids, NotifierType notifierType)
        {
            Image img = null;
			_notifierTyp = notifierType;
            // UD, UC and UA have their own icons, while HVE and every other module value fall
            // through to the UA icon, so img is assigned on every path before its Size is read.
            switch (modul)
            {
                case UniarchModul.UD:
                    img = common_cs.Properties.Resources.ud30w;
				break;

                case UniarchModul.UC:
                    img = common_cs.Properties.Resources.uc30w;
				break;

                case UniarchModul.UA:
                    img = common_cs.Properties.Resources.ua30w;
				break;

				case UniarchModul.HVE:
				default:
					img = common_cs.Properties.Resources.ua30w;
				break;

            }

            Appearance.Image = img;
            ImageSize = img.Size;

            showWindowInfo = new UltraDesktopAlertShowWindowInfo();
            AnimationStyleShow = AnimationStyle.Fade;
            AnimationStyleAutoClose = AnimationStyle.Fade;
            CaptionAppearance.ForeColor = SystemColors.ControlText;
            CaptionHotTrackAppearance.ForeColor = SystemColors.ControlText;
            
            string sModulname = GetModulName(modul);
            
            // The caption joins the module name and the given text; for a module that GetModulName
            // does not list, the name is empty and the caption starts with " - ".
            showWindowInfo.Caption = FormatLink(sModulname + " - " + sText, true);

            switch(_notifierTyp)
			{
                case NotifierType.Dms:
                    // Only the list's count is used. A count above one selects the plural wording,
                    // while zero and one both use the singular, e.g. "Sie haben (0) neuen
                    // Vorgang.".
                    if (lstUids.Count > 1)
                        showWindowInfo.Text = FormatLink("Sie haben (" + lstUids.Count.ToString() + ") neue Vorgänge.", true);
                    else
                        showWindowInfo.Text = FormatLink("Sie haben (" + lstUids.Count.ToString() + ") neuen Vorgang.", true);
                    break;
                case NotifierType.Job:
					if (lstUids.Count > 1)
						showWindowInfo.Text = FormatLink("Sie haben (" + lstUids.Count.ToString() + ") neue Jobs.", true);
					else
						showWindowInfo.Text = FormatLink("Sie haben (" + lstUids.Count.ToString() + ") neuen Job.", true);
					break;
			}
            
            Outlook2007ColorScheme color = new Outlook2007ColorScheme(Color.Blue);
            Color selectedTimeSlotBackColor = color.SelectedTimeSlotBackColor;
            Color foreColor = color.OwnerForeColor;

            UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            TreatTextAsLink = Infragistics.Win.DefaultableBoolean.False;
            TreatCaptionAsLink = Infragistics.Win.DefaultableBoolean.False;
        }

        /// <summary>
        /// Maps a module to its display name and returns String.Empty for any module without a
        /// case.
        /// </summary>
        private static string GetModulName(UniarchModul modul)
        {
            string sModul = String.Empty;
            switch (modul)
            {
                case UniarchModul.UD:
                    sModul = "Unides";
                    break;

                case UniarchModul.UC:
                    sModul = "Unicapture";
                    break;
                    
                case UniarchModul.UA:
                    sModul = "UAView";
				break;

                case UniarchModul.AM:
                    sModul = "ArchivManager";
				break;

				case UniarchModul.BM:
					sModul = "BenutzerManager";
				break;

				case UniarchModul.JC:
					sModul = "JobCharger";
				break;

				case UniarchModul.HVE:
					sModul = "HVExtern";
				break;
				
				case UniarchModul.DC:
					sModul = "DocuCharger";
				break;
			}
            return sModul;
        }

        /// <summary>
        /// Displays the caption and text prepared in the constructor; each call passes the same
        /// window-info object to the base alert.
        /// </summary>
        public void Show()
        {
            base.Show(showWindowInfo);
        }
    }
}
