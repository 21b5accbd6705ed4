/*
 * Wraps a camera capture control in a user control that captures images into files in the system
 * temp folder and reports each one through the NewScan event. Capture settings live in a
 * 15-character options string: two-digit color, DPI and filter codes, six on/off flags, then a
 * three-digit contrast. SetUserOptions turns that string into camera calls, and each Change method
 * and UI handler writes its part back through SetIntoIniStr. Where the string is kept depends on
 * Modul: user context data for DralalioPlaner and DralalioClient, a private field for any other
 * module. Init or Start applies the stored options and creates a temp directory that the finalizer
 * later empties and deletes.
 */
using AxSC_MenuCam;
using Infragistics.Win;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public partial class SceyeCtrl : common_cs.UVComponent
    {
        #region Properties
        /// <summary>
        /// Backing store that the getter reads only when Modul is neither DralalioPlaner nor
        /// DralalioClient.
        /// </summary>
        private string _SceyeOptions;
        public string SceyeOptions
        {
            get
            {
                switch (Modul)
                {
                    case common_cs.UniarchModul.DralalioPlaner:
                        return Context.UserContext.Data.SceyeOptions;
                    case common_cs.UniarchModul.DralalioClient:
                        return Context.UserContext.Data.SceyeOptionsUC;
                    default:
                        return _SceyeOptions;
                }
            }
            set
            {
                switch (Modul)
                {
                    case common_cs.UniarchModul.DralalioPlaner:
                        Context.UserContext.Data.SceyeOptions = value;
                        break;
                    case common_cs.UniarchModul.DralalioClient:
                        Context.UserContext.Data.SceyeOptionsUC = value;
                        break;
                }
                // Written for every module, so the field keeps the last value even where the
                // getter reads the user context instead.
                _SceyeOptions = value;
            }
        }

        /// <summary>
        /// Bit flags sent to the camera as the save parameter; bit 16 comes from white balance,
        /// bits 32 and 128 from the filter choice.
        /// </summary>
        private int _nParaFilter = 0;
        public int nParaFilter
        {
            get
            {
                return _nParaFilter;
            }
            // Every assignment is pushed to the camera at once, so each masking step in
            // ChangeFilter and ChangeAutoWeissAbgleich reaches SetSaveAddParam.
            set
            {
                _nParaFilter = value;
                SceyeOcx.SetSaveAddParam(_nParaFilter);
            }
        }

        /// <summary>
        /// Raised after each capture with the file, the already incremented page number and the
        /// destination.
        /// </summary>
        public event EventHandler<FileEventArgs> NewScan;
        private string extension;
        private string LicName;
        private string LicNumber;
        /// <summary>
        /// Number used in the next "Seite N" file name; starts at 1, Init sets it to nPageStart +
        /// 1, and a document scan resets it to 1.
        /// </summary>
        private int PageNr;
        /// <summary>
        /// Per-instance folder under the system temp path, made by Init or Start and removed by the
        /// finalizer.
        /// </summary>
        private string TmpPath;
        #endregion Properties

        #region Constructors
        /// <summary>
        /// InitSceye runs here, so the camera is initialized and its events are wired before Init
        /// or Start applies any options.
        /// </summary>
        public SceyeCtrl()
            : base(new List<common_cs.LicenseModel> { common_cs.LicenseModel.Core })
        {
            InitializeComponent();
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));

            LicName = "LICENSEE-NAME";
            LicNumber = "LICENSE-NUMBER";
            PageNr = 1;

            InitSceye();
        }



        #endregion Constructors

        #region Methods
        /// <summary>
        /// With nPageStart = 2, PageNr becomes 3, the first page capture writes "Seite 3" and
        /// NewScan reports 4.
        /// </summary>
        public void Init(string sSceyeOptions, int nPageStart)
        {
            PageNr = nPageStart + 1;

            // The document button is hidden; the camera view grows 190 px wider and 35 px shorter
            // to make room for the page button placed 5 px below it.
            butScanAsDocument.Visible = false;
            SceyeOcx.Width += 190;
            SceyeOcx.Height -= 35;

            ultraButton1.Left = SceyeOcx.Left;
            ultraButton1.Top = SceyeOcx.Bottom + 5;
            ultraButton1.Width = SceyeOcx.Width;
            ultraButton1.Height = 30;
            ultraButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            // The GUID in "N" format has 32 hex digits and no hyphens, so each call gets a new
            // folder name.
            TmpPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TmpPath);




            // A null or empty argument falls back to the default string; the setter also stores
            // the result in the module's store.
            if (string.IsNullOrEmpty(sSceyeOptions))
                SceyeOptions = "030301111101040";
            else
                SceyeOptions = sSceyeOptions;

            SetUserOptions(SceyeOptions);
        }
        /// <summary>
        /// Repeats the Init layout so the page button stays 5 px below the camera view, as wide as
        /// it and 30 px high.
        /// </summary>
        void SceyeCtrl_SizeChanged(object sender, EventArgs e)
        {
            ultraButton1.Left = SceyeOcx.Left;
            ultraButton1.Top = SceyeOcx.Bottom + 5;
            ultraButton1.Width = SceyeOcx.Width;
            ultraButton1.Height = 30;
        }
        /// <summary>
        /// Unlike Init, takes no options argument and reapplies whatever string is already stored
        /// for the module, after base.Start has run.
        /// </summary>
        protected override void Start()
        {


            TmpPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TmpPath);



            base.Start();

            SetUserOptions(SceyeOptions);
        }

        /// <summary>
        /// Default "030301111101040" reads as color 03, DPI 03, filter 01, flags 1,1,1,1,0,1 for
        /// auto brightness, laser, light, auto crop, white balance and preview, and contrast 040.
        /// </summary>
        private void SetUserOptions(string Options)
        {
            if (Options.Length == 15)
            {
                bool bTemp = false;
                short sTemp = 0;

                // Scanschnittstelle forces color mode 3 and locks the color selector, ignoring the
                // first two digits.
                if (Modul == common_cs.UniarchModul.Scanschnittstelle)
                {
                    ChangeFarbe(3);
                    osFarbe.Enabled = false;
                }
                else
                {
                    // A failed parse leaves sTemp at 0, which ChangeFarbe, ChangeDpi and
                    // ChangeFilter all send to their default cases.
                    short.TryParse(Options.Substring(0, 2), out sTemp);
                    ChangeFarbe(sTemp);
                }

                short.TryParse(Options.Substring(2, 2), out sTemp);
                ChangeDpi(sTemp);

                short.TryParse(Options.Substring(4, 2), out sTemp);
                ChangeFilter(sTemp);

                // Only the character "1" turns a flag on; any other character counts as off.
                bTemp = Options.Substring(6, 1).Equals("1");
                ChangeAutoHell(bTemp);
                chkAutoHell.Checked = bTemp;

                bTemp = Options.Substring(7, 1).Equals("1");
                ChangeLaser(bTemp);
                chkLaser.Checked = bTemp;

                bTemp = Options.Substring(8, 1).Equals("1");
                ChangeLicht(bTemp);
                chkLicht.Checked = bTemp;

                bTemp = Options.Substring(9, 1).Equals("1");
                ChangeAutoZuschnitt(bTemp);
                chkAutoZuschnitt.Checked = bTemp;

                bTemp = Options.Substring(10, 1).Equals("1");
                ChangeAutoWeissAbgleich(bTemp);
                chkAutoWeissAbgleich.Checked = bTemp;

                bTemp = Options.Substring(11, 1).Equals("1");
                ChangeVoransicht(bTemp);
                chkVoransicht.Checked = bTemp;

                // The last three characters hold the contrast, so "040" gives 40 for both the
                // track bar and the camera.
                short.TryParse(Options.Substring(12, 3), out sTemp);
                trackBarKontrast.Value = sTemp;
                SceyeOcx.SetContrast(sTemp);
            }
            else
            {

                // Any other length is replaced by the default and parsed again; the default has 15
                // characters, so the second call takes the first branch.
                SceyeOptions = "030301111101040";
                SetUserOptions(SceyeOptions);
            }
        }
        private void butScanAsDocument_Click(object sender, EventArgs e)
        {
            SaveInTmpFile(ScanDestination.Document);
        }

        /// <summary>
        /// ultraButton1 is the page button laid out under the camera view by Init and
        /// SceyeCtrl_SizeChanged.
        /// </summary>
        private void ultraButton1_Click(object sender, EventArgs e)
        {
            SaveInTmpFile(ScanDestination.Page);
        }
        private void SceyeCtrl_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stops the live view, shuts the camera control down and deletes the temp folder's files
        /// and then the folder; any error is ignored, including a null TmpPath when neither Init
        /// nor Start ran.
        /// </summary>
        ~SceyeCtrl()
        {
            try
            {
                SceyeOcx.StopLive();

                SceyeOcx.ExitControl();

                DirectoryInfo di = new DirectoryInfo(TmpPath);
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                di.Delete();
            }
            catch { }
        }
        /// <summary>
        /// Sets up the camera once per instance with the stored licence fields and hooks its
        /// settings, connection and key events.
        /// </summary>
        private void InitSceye()
        {
            SceyeOcx.SetAppName("Dralalio");

            SceyeOcx.InitCameraExt(LicName, LicNumber);
            SceyeOcx.SettingsSelected += sceye_SettingsSelected;
            SceyeOcx.ConnectionStatusChanged += SceyeOcx_ConnectionStatusChanged;
            SceyeOcx.KeyDownEvent += SceyeOcx_KeyDownEvent;


            /*
             * ShowMenu(false): Bildbearbeitungsmenü ist verborgen.
             */
            SceyeOcx.ShowMenu(false);

            // Dateiendung der Bilddatei
            extension = ".tif";
        }

        /// <summary>
        /// Key code 32 is the space key, handled the same way as Space in
        /// SceyeCtrl_Fill_Panel_KeyDown.
        /// </summary>
        private void SceyeOcx_KeyDownEvent(object sender, __Cam_KeyDownEvent e)
        {
            if (e.keyCode == 32)
                SaveInTmpFile(ScanDestination.Page);
        }

        /// <summary>
        /// Codes 0 and 2 disable the whole control, 1 and 3 enable it, 4 shows a message box, and
        /// any other code leaves it unchanged.
        /// </summary>
        private void SceyeOcx_ConnectionStatusChanged(object sender, __Cam_ConnectionStatusChangedEvent e)
        {
            switch (e.newStatus)
            {
                case 0:
                    Enabled = false;
                    break;

                case 1:
                    Enabled = true;
                    break;

                case 2:
                    Enabled = false;
                    break;

                case 3:
                    Enabled = true;
                    break;

                case 4:
                    MessageBox.Show("Ein Fehler ist aufgetreten", "Sceye", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
            }
        }

        /// <summary>
        /// Only 1, 2 and 4 match exactly, so a combined value such as 3 leaves the extension as it
        /// was; case 4 sets 300 DPI on the camera but changes neither osDPI nor the stored DPI
        /// digits.
        /// </summary>
        private void sceye_SettingsSelected(object sender, __Cam_SettingsSelectedEvent e)
        {
            switch (e.iSelectedBitArray)

            {
                case 1:
                    extension = ".jpg";
                    break;

                case 2:
                    extension = ".jpg";
                    break;

                case 4:
                    extension = ".tif";
                    // setzt DPI-Zahl für Scanner
                    SceyeOcx.SetSaveDPI(300);
                    break;
            }
        }

        /// <summary>
        /// Picks the file name, refreshes filter and contrast on the camera, captures a frame into
        /// the file, advances PageNr and raises NewScan.
        /// </summary>
        private void SaveInTmpFile(ScanDestination dest)
        {
            // The GUID name is kept only when dest is neither Document nor Page.
            string TmpFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);

            switch (dest)
            {
                // A document scan restarts numbering: the file is "Seite 1" plus the extension,
                // and the next page becomes 2.
                case ScanDestination.Document:
                    PageNr = 1;
                    TmpFile = Path.Combine(Path.GetTempPath(), string.Concat("Seite ", PageNr.ToString(), extension));
                    break;

                case ScanDestination.Page:
                    TmpFile = Path.Combine(Path.GetTempPath(), string.Concat("Seite ", PageNr.ToString(), extension));
                    // A leftover file with the same name is removed first; if that fails, the scan
                    // ends without capturing or raising NewScan.
                    try
                    {
                        if (File.Exists(TmpFile))
                            File.Delete(TmpFile);
                    }
                    catch
                    {
                        return;
                    }
                    break;
            }


            // Filter bits and contrast are sent again before every capture, so the frame uses the
            // current settings.
            SceyeOcx.SetSaveAddParam(_nParaFilter);
            SceyeOcx.SetContrast(trackBarKontrast.Value);

            // Runs before PageNr changes, so the file written here is the one named in NewScan.
            SceyeOcx.GetFrameSync(TmpFile);

            // Incremented before the event, so capturing "Seite 1" reports page 2 to subscribers.
            PageNr++;

            if (NewScan != null)
            {
                // Exceptions from FileInfo or from any subscriber are swallowed, so a failing
                // handler does not stop later scans.
                try
                {
                    FileInfo fi = new FileInfo(TmpFile);
                    NewScan(this, new FileEventArgs(fi, PageNr, dest));
                }
                catch (Exception)
                {



                }
            }

        }



        private void LeaveIni(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Overwrites characters of the options string starting at the integer value of nPos; a
        /// null or wrong-length string is first replaced by the default.
        /// </summary>
        private string SetIntoIniStr(string sIni, OptionsStringStart nPos, string sNewValue)
        {
            if (sIni == null || sIni.Length != 15)
            {
                sIni = "030301111101040";
            }
            StringBuilder sb = new StringBuilder(sIni);
            // If nPos casts to 12, writing "055" turns "030301111101040" into "030301111101055";
            // writing past index 14 makes the StringBuilder indexer throw.
            int i = (int)nPos;
            foreach (char c in sNewValue)
            {
                sb[i] = c;
                i++;
            }
            return sb.ToString();
        }

        private void osFarbe_ValueChanged(object sender, EventArgs e)
        {
            ChangeFarbe((short)osFarbe.Value);
            // Reads osFarbe again after ChangeFarbe, which may have reset it, so an unknown value
            // is stored as "03".
            SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Farbe, ((short)osFarbe.Value).ToString("00"));
        }

        /// <summary>
        /// Modes 1 and 2 save JPEG, mode 3 and any other value save TIFF in mode 3; osFarbe is set
        /// to the mode used so the UI matches the camera.
        /// </summary>
        private void ChangeFarbe(short p)
        {
            switch (p)
            {

                case 1:

                    SceyeOcx.SetColorMode(1);
                    osFarbe.Value = (short)1;
                    extension = ".jpg";
                    break;

                case 2:
                    SceyeOcx.SetColorMode(2);
                    osFarbe.Value = (short)2;
                    extension = ".jpg";
                    break;

                case 3:
                    SceyeOcx.SetColorMode(3);
                    osFarbe.Value = (short)3;
                    extension = ".tif";
                    break;

                default:
                    SceyeOcx.SetColorMode(3);
                    osFarbe.Value = (short)3;
                    extension = ".tif";
                    break;
            }
        }

        private void osDPI_ValueChanged(object sender, EventArgs e)
        {
            ChangeDpi((short)osDPI.Value);
            SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Dpi, ((short)osDPI.Value).ToString("00"));
        }
   
        /// <summary>
        /// Index n from 1 to 4 sets n × 100 DPI, so "02" gives 200; any other value falls back to
        /// 300 and selects option 3.
        /// </summary>
        private void ChangeDpi(short p)
        {
        
            switch (p)
            {

                case 1:
                    SceyeOcx.SetSaveDPI(100);
                    osDPI.Value = (short)1;
                    break;
                case 2:
                    SceyeOcx.SetSaveDPI(200);
                    osDPI.Value = (short)2;
                    break;
                case 3:
                    SceyeOcx.SetSaveDPI(300);
                    osDPI.Value = (short)3;
                    break;
                case 4:
                    SceyeOcx.SetSaveDPI(400);
                    osDPI.Value = (short)4;
                    break;

                default:
                    SceyeOcx.SetSaveDPI(300);
                    osDPI.Value = (short)3;
                    break;
            }
        }

        /// <summary>
        /// ChangeFilter masks out bit 16, so the white balance bit is set again here when its box
        /// is checked.
        /// </summary>
        private void osFilter_ValueChanged(object sender, EventArgs e)
        {
            ChangeFilter((short)osFilter.Value);
            if (chkAutoWeissAbgleich.Checked)
                nParaFilter = nParaFilter | 16;
            SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Filter, ((short)osFilter.Value).ToString("00"));
        }

        private void ChangeFilter(short p)
        {
            // Binary 0101111 is 47: it keeps bits 1, 2, 4, 8 and 32 and clears 16, 64 and 128
            // before a filter bit is added.
            int nBit = Convert.ToInt16("0101111", 2);// Das Redhard-Byte
            nParaFilter = nParaFilter & nBit;

            switch (p)
            {

                // Option 1 adds bit 128 and option 2 adds bit 32.
                case 1:
                    nParaFilter = nParaFilter | 128;
                    osFilter.Value = 1;
                    break;

                case 2:
                    nParaFilter = nParaFilter | 32;
                    osFilter.Value = 2;
                    break;

                case 3:
                    nParaFilter = nParaFilter & nBit;
                    osFilter.Value = 3;
                    break;

                default:
                    nParaFilter = nParaFilter & 128;
                    osFilter.Value = 1;
                    break;
            }
        }

        private void chkAutoHell_CheckedChanged(object sender, EventArgs e)
        {
            ChangeAutoHell(chkAutoHell.Checked);
        }

        /// <summary>
        /// Checking sends brightness 65536 to the camera; unchecking only records "0" and makes no
        /// camera call.
        /// </summary>
        private void ChangeAutoHell(bool p)
        {


            if (p)
            {

                SceyeOcx.SetBrightness(65536);
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.AutoHelligkeit, "1");
            }
            else
            {
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.AutoHelligkeit, "0");
            }

        }

        private void chkLaser_CheckedChanged(object sender, EventArgs e)
        {
            ChangeLaser(chkLaser.Checked);
        }

        /// <summary>
        /// Switches the laser on (1) or off (0) and stores the flag in either case; ChangeLicht
        /// does the same for the LEDs.
        /// </summary>
        private void ChangeLaser(bool p)
        {

            if (p)
            {
                SceyeOcx.LaserSwitch(1);
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Laser, "1");
            }
            else
            {
                SceyeOcx.LaserSwitch(0);
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Laser, "0");
            }

        }

        private void chkLicht_CheckedChanged(object sender, EventArgs e)
        {
            ChangeLicht(chkLicht.Checked);
        }

        private void ChangeLicht(bool p)
        {

            if (p)
            {

                SceyeOcx.LEDSwitch(1);
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Licht, "1");
            }
            else
            {
                SceyeOcx.LEDSwitch(0);
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Licht, "0");
            }

        }

        private void chkAutoZuschnitt_CheckedChanged(object sender, EventArgs e)
        {
            ChangeAutoZuschnitt(chkAutoZuschnitt.Checked);
        }

        private void ChangeAutoZuschnitt(bool p)
        {
            // Autoredress used to enable/disable the edge auto detection and page split functions.

            if (p)
            {
                SceyeOcx.SetAutoDetection(1);
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.AutoZuschnitt, "1");
            }
            else
            {
                SceyeOcx.SetAutoDetection(0);
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.AutoZuschnitt, "0");
            }

        }

        private void chkAutoWeissAbgleich_CheckedChanged(object sender, EventArgs e)
        {
            ChangeAutoWeissAbgleich(chkAutoWeissAbgleich.Checked);
        }

        /// <summary>
        /// Sets or clears bit 16 of nParaFilter and stores the matching flag.
        /// </summary>
        private void ChangeAutoWeissAbgleich(bool p)
        {
            // Bit 4
            if (p)
            {
                nParaFilter = (nParaFilter | 16);
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.AutoWeissabgleich, "1");
            }
            else
            {
                // Binary 11101111 is 239, so the AND clears bit 16 and also any bit above 128.
                int nBit = Convert.ToInt16("11101111", 2);
                nParaFilter = nParaFilter & nBit;
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.AutoWeissabgleich, "0");
            }
        }

        private void chkTon_CheckedChanged(object sender, EventArgs e)
        {
            ChangeTon(chkTon.Checked);
        }

        private void ChangeTon(bool p)
        {
        }

        private void chkVoransicht_CheckedChanged(object sender, EventArgs e)
        {
            ChangeVoransicht(chkVoransicht.Checked);
        }

        /// <summary>
        /// Starts or stops the live preview; the finalizer also calls StopLive whatever this flag
        /// is.
        /// </summary>
        private void ChangeVoransicht(bool p)
        {

            if (p)
            {

                SceyeOcx.StartLive();
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Voransicht, "1");
            }
            else
            {
                SceyeOcx.StopLive();
                SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Voransicht, "0");
            }

        }

        /// <summary>
        /// Stored as three digits, so a value of 7 becomes "007", which SetUserOptions parses back
        /// to 7.
        /// </summary>
        private void trackBarKontrast_ValueChanged(object sender, EventArgs e)
        {
            SceyeOcx.SetContrast(trackBarKontrast.Value);
            SceyeOptions = SetIntoIniStr(SceyeOptions, OptionsStringStart.Kontrast, trackBarKontrast.Value.ToString("000"));
        }

        private void butScanAsDocument_KeyDown(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// Space on the fill panel captures a page just like the camera's own key event.
        /// </summary>
        private void SceyeCtrl_Fill_Panel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
                SaveInTmpFile(ScanDestination.Page);
        }
        #endregion Methods
    }
}
