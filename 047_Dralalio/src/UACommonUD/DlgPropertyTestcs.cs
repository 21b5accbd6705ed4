/*
 * A test dialog fills a property view with settings objects sorted into named categories and adds
 * a second, separately filled CSettingView as one nested entry. A second button calls ApplyChanges
 * on the main view. TestEinst and TestEinst1 are plain classes whose public properties supply the
 * values to show.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using common_cs.AppSettings;

namespace Dralalio.UACommonUD
{
    public partial class CDlgPropertyTestcs : Form
    {
        public CDlgPropertyTestcs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each click builds fresh TestEinst and TestEinst1 instances, so these calls never reuse
        /// objects edited after an earlier click.
        /// </summary>
        private void ultraButton1_Click(object sender, EventArgs e)
        {
            var sv = new CSettingView();
            // The same type appears under two categories, each backed by its own instance.
            prop1.MainSettingView.AddClassProperties(new TestEinst(), "Kategorie 1", typeof(TestEinst));
            prop1.MainSettingView.AddClassProperties(new TestEinst(), "Kategorie 2", typeof(TestEinst));
            prop1.MainSettingView.AddClassProperties(new TestEinst1(), "Kategorie 1", typeof(TestEinst1));

            // sv is filled the same way as the main view but with its own category names.
            sv.AddClassProperties(new TestEinst(), "Kategorie 11", typeof(TestEinst));
            sv.AddClassProperties(new TestEinst(), "Kategorie 12", typeof(TestEinst));
            sv.AddClassProperties(new TestEinst1(), "Kategorie 13", typeof(TestEinst1));

            // The key is sv's hash code as text, so a hash of 12345 gives "12345"; the empty
            // string concatenation makes that conversion.
            prop1.MainSettingView.AddProperty(sv, "" + sv.GetHashCode(), "Kat xx", "Kategorie 33", "Dies ist ein Test"
                                             , false, true);

            prop1.Refresh();
        }

        private void ultraButton2_Click(object sender, EventArgs e)
        {
            // ApplyChanges is called only on the main view; nothing here calls it on sv directly.
            prop1.MainSettingView.ApplyChanges();
        }
    }

    public class TestEinst
    {
        string _Datei = "";
        string Pfad = "";
        int Zahl=0;
        bool Logi=false;
        

        public string Datei
        {
            get
            {
                return _Datei;
            }
            set
            {
                _Datei = value;
            }
        }

        /// <summary>
        /// These standard ComponentModel attributes set the label "Verzeichnis" in place of Pfad1,
        /// the help text, and string conversion for editing.
        /// </summary>
        [DisplayName(@"Verzeichnis")]
        [Description("Dies ist eine Beschreibung, die unten erscheint")]
        [TypeConverter(typeof(StringConverter))]
        public string Pfad1
        {
            get
            {
                return Pfad;
            }
            set
            {
                Pfad = value;
            }
        }


        public int Zahl1
        {
            get
            {
                return Zahl;
            }
            set
            {
                Zahl = value;
            }
        }

        public bool Logi1
        {
            get
            {
                return Logi;
            }
            set
            {
                Logi = value;
            }
        }
    }

    /// <summary>
    /// Text starts as null here, unlike _Datei in TestEinst, which starts as an empty string.
    /// </summary>
    class TestEinst1
    {
        string Text;
        int Zahl = 0;
        bool Logi = false;
        
        public string Text1
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        public int Zahl1
        {
            get
            {
                return Zahl;
            }
            set
            {
                Zahl = value;
            }
        }

        public bool Logi1
        {
            get
            {
                return Logi;
            }
            set
            {
                Logi = value;
            }
        }
    }
        
}
