/*
 * Holds the CSV file-format options for a settings profile: encoding, field separator, text
 * qualifier, escape character, line break and header flag. It also has import and export
 * subclasses that each add a file path and a list of column mappings. Format fields store readable
 * tokens such as "<TAB>" or ";", and StringToCtrlCharacter maps them to the real characters
 * through a table that every constructor fills. CompleteByDefaultValues fills any empty format
 * fields. SettingsCtrl_BeforePropertyLoaded gives the property editor its suggested values, and
 * each subclass's CreateMainView sets the order in which properties appear.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

using Dralalio.Context;
using common_cs.AppSettings;
using System.ComponentModel;

namespace Dralalio.UACommonUD.CSVConnector
{
    /// <summary>
    /// Shared base for import and export settings; the parameterized constructor passes
    /// StorageType.XMLFile, so the public properties are what gets persisted, while the lookup
    /// table is rebuilt in code.
    /// </summary>
    public class CSVSettings : SettingsProfile
    {

        /// <summary>
        /// Starts as "ANSI" from the field initializer; in the editor it is the only property
        /// limited to its listed values (ANSI, ASCII).
        /// </summary>
        [DisplayName("Dateiart")]
        [Category("Dateiformat")]
        [Description("Verwendete Zeichenkodierung bei der CSV-Datei.")]
        public string Encoding
        {
            get
            {
                return this._sEncoding;
            }
            set
            {
                this._sEncoding = value;
            }
        }

        /// <summary>
        /// Holds a token, not a raw character: "&lt;TAB&gt;" must go through StringToCtrlCharacter
        /// to become "\t", whereas ";" or "," map to themselves.
        /// </summary>
        [DisplayName("Feld-Trennzeichen")]
        [Description("Steuerzeichen zur Kennzeichnung der Trennung zwischen den einzelnen Feldern.")]
        [Category("Dateiformat")]
        public string SeparateChar
        {
            get
            {
                return this._chSeparateChar;
            }
            set
            {
                this._chSeparateChar = value;
            }
        }

        [DisplayName("Text-Kennzeichner")]
        [Description("Steuerzeichen zur Kennzeichnung des Anfangs und des Endes eines Textfeldes.")]
        [Category("Dateiformat")]
        public string GroupChar
        {
            get
            {
                return this._chGroupChar;
            }
            set
            {
                this._chGroupChar = value;
            }
        }

        [DisplayName("Escapezeichen")]
        [Description("Steuerzeichen zur Maskierung eines nachfolgenden Sonderzeichens innerhalb eines Textfeldes.")]
        [Category("Dateiformat")]
        public string EscapeChar
        {
            get
            {
                return this._chEscapeChar;
            }
            set
            {
                this._chEscapeChar = value;
            }
        }

        [DisplayName("Zeilenumbruchszeichen")]
        [Description("Steuerzeichen zur Kennzeichnung der Trennung zwischen den einzelnen Datensätzen.")]
        [Category("Dateiformat")]
        public string LineBreak
        {
            get
            {
                return this._chLineBreak;
            }
            set
            {
                this._chLineBreak = value;
            }
        }

        [DisplayName("Mit Überschriften")]
        [Category("Dateiformat")]
        [Description("Erster Datensatz in der CSV-Datei enthält Feldbezeichnungen.")]
        public bool ExportTabHeader
        {
            get
            {
                return this._bExportTabHeader;
            }
            set
            {
                this._bExportTabHeader = value;
            }
        }

        /// <summary>
        /// Hidden from the grid and skipped by XmlSerializer, so it is never loaded from storage;
        /// its contents always come from InitCtrCharacters in the constructor. Assigning a new
        /// dictionary replaces the lookup that StringToCtrlCharacter uses.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, string> CtrCharacters
        {
            get
            {
                return this._CtrCharacters;
            }
            set
            {
                this._CtrCharacters = value;
            }
        }

        /// <summary>
        /// Checks only the four control-character fields, not Encoding; a field of only spaces
        /// still counts as set. CompleteByDefaultValues makes this return true.
        /// </summary>
        public bool IsComplete()
        {
            bool ret = !string.IsNullOrEmpty(SeparateChar) && 
                   !string.IsNullOrEmpty(GroupChar) && 
                   !string.IsNullOrEmpty(EscapeChar) && 
                   !string.IsNullOrEmpty(LineBreak);
            return ret;
        }

        /// <summary>
        /// Only Encoding and the header flag have initial values; the four control-character fields
        /// start null until they are loaded or filled by CompleteByDefaultValues.
        /// </summary>
        string _sEncoding = "ANSI";
        string _chSeparateChar;
        string _chGroupChar;
        string _chEscapeChar;
        string _chLineBreak;

        bool _bExportTabHeader = true;
        Dictionary<string, string> _CtrCharacters = new Dictionary<string, string>();

        /// <summary>
        /// A public parameterless constructor lets XmlSerializer and the subclasses' parameterless
        /// constructors create instances; it still has to build the lookup table.
        /// </summary>
        public CSVSettings ()
        {
            this.InitCtrCharacters();
        }

        public CSVSettings(CSystemContextData systemContext, CUserContextData userContext,
                             CMandantContextData mandantenContext, string sProfileName, ProfileType profType)
                : base(systemContext, userContext, mandantenContext, StorageType.XMLFile, sProfileName, profType)
        {
            this.InitCtrCharacters();
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this must run exactly once per instance;
        /// each constructor calls it once. Single-character entries map to themselves, so they pass
        /// through unchanged, and "[Kein]" maps to a one-character string holding '\0', not to an
        /// empty string.
        /// </summary>
        private void InitCtrCharacters()
        {
            String linefeed = '\n'.ToString();
            String carriageReturn = '\r'.ToString();
            String tab = '\t'.ToString();

            _CtrCharacters.Add("<TAB>", tab);
            _CtrCharacters.Add("<LF>", linefeed);
            _CtrCharacters.Add("<CR>", carriageReturn);
            _CtrCharacters.Add("<CR><LF>", carriageReturn + linefeed);
            _CtrCharacters.Add("\"", "\"");
            _CtrCharacters.Add(";", ";");
            _CtrCharacters.Add("'", "'");
            _CtrCharacters.Add(",", ",");
            _CtrCharacters.Add("\\", "\\");
            _CtrCharacters.Add("[Kein]", char.MinValue.ToString());
        }
           
        /// <summary>
        /// Replaces only null or empty fields, so existing choices are kept. Example: SeparateChar
        /// ";" with GroupChar null ends as ";" and "\"", with EscapeChar "\\" and LineBreak
        /// "&lt;CR&gt;&lt;LF&gt;". The defaults are tokens, so they still need
        /// StringToCtrlCharacter.
        /// </summary>
        public void CompleteByDefaultValues()
        {
            if (string.IsNullOrEmpty(this.SeparateChar))
                this.SeparateChar = "<TAB>";

            if (string.IsNullOrEmpty(this.GroupChar))
                this.GroupChar = "\"";

            if (string.IsNullOrEmpty(this.EscapeChar))
                this.EscapeChar = "\\";

            if (string.IsNullOrEmpty(this.LineBreak))
                this.LineBreak = "<CR><LF>";
            // Encoding is filled here as well, although IsComplete never checks it.
            if (string.IsNullOrEmpty(this.Encoding))
                this.Encoding = "ANSI";
        }

        /// <summary>
        /// The lookup is case-sensitive with the default comparer: "&lt;CR&gt;&lt;LF&gt;" returns
        /// "\r\n", but "&lt;cr&gt;&lt;lf&gt;" comes back unchanged. Any value not in the table,
        /// such as a typed "|", is returned as-is, which is how free text from the non-exclusive
        /// editor lists works. Null returns null without a lookup.
        /// </summary>
        public string StringToCtrlCharacter(string value)
        {
            if (value != null && this._CtrCharacters.ContainsKey(value))
                return this._CtrCharacters[value];

            else
                return value;
        }

        /// <summary>
        /// Runs as each property is loaded into the editor, after the base handler; PropID has the
        /// form "ClassName:PropertyName". For every entry except Encoding, StandardValuesExclusive
        /// is false, so the lists are suggestions and the user may type other text. GroupChar
        /// offers "[Kein]", but EscapeChar does not.
        /// </summary>
        protected override void SettingsCtrl_BeforePropertyLoaded(object sender, PropertyProcessingEventArgs e)
        {
            base.SettingsCtrl_BeforePropertyLoaded(sender, e);

            switch (e.ProcessingProperty.CustomProperty.PropID)
            {
                case "CSVSettings:LineBreak":
                    e.ProcessingProperty.CustomProperty.StandardValuesSupported = true;
                    e.ProcessingProperty.CustomProperty.StandardValuesExclusive = false;
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("<LF>");
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("<CR>");
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("<CR><LF>");
                    break;
                case "CSVSettings:EscapeChar":
                    e.ProcessingProperty.CustomProperty.StandardValuesSupported = true;
                    e.ProcessingProperty.CustomProperty.StandardValuesExclusive = false;
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("\\");
                    break;
                case "CSVSettings:GroupChar":
                    e.ProcessingProperty.CustomProperty.StandardValuesSupported = true;
                    e.ProcessingProperty.CustomProperty.StandardValuesExclusive = false;
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("\"");
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("'");
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("[Kein]");
                    break;
                case "CSVSettings:SeparateChar":
                    e.ProcessingProperty.CustomProperty.StandardValuesSupported = true;
                    e.ProcessingProperty.CustomProperty.StandardValuesExclusive = false;
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("<TAB>");
                    e.ProcessingProperty.CustomProperty.StandardValues.Add(";");
                    e.ProcessingProperty.CustomProperty.StandardValues.Add(",");
                    break;
                case "CSVSettings:Encoding":
                    e.ProcessingProperty.CustomProperty.StandardValuesSupported = true;
                    e.ProcessingProperty.CustomProperty.StandardValuesExclusive = true;
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("ANSI");
                    e.ProcessingProperty.CustomProperty.StandardValues.Add("ASCII");
                    break;
            }
        }
    }
    /// <summary>
    /// Adds the source file path and the mapping between CSV columns and database fields.
    /// </summary>
    public class CSVImportSettings : CSVSettings
    {
        [DisplayName("Importdatei")]
        [Category("Allgemein")]
        [FileDialogOptions(typeof(OpenFilePathEditor), "", "CSV (*.csv)|*.csv|Text (*.txt)|*.txt")]
        [Description("Pfad der Importdatei.")]
        public string CSVFileName
        {
            set
            {
                this.sCSVFileName = value;
            }
            get
            {
                return this.sCSVFileName;
            }
        }

        [DisplayName("Felderzuordnung")]
        [Category("Importoptionen")]
        [Description("Zuordnung der einzelnen Felder zwischen der CSV-Datei und der System-Datenbank.")]
        [SubPropertyList("SystemColumnCaption")]
        public List<ColumnSetting> ColumnSettings
        {
            get
            {
                return this._ColumnSettings;
            }
            set
            {
                this._ColumnSettings = value;
            }
        }

        List<ColumnSetting> _ColumnSettings = new List<ColumnSetting>();
        string sCSVFileName;

        public CSVImportSettings() : base()
        { }

        public CSVImportSettings(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantContext, string sProfileName, ProfileType profType)
            : base(systemContext, userContext, mandantContext, sProfileName, profType)
        { }

        /// <summary>
        /// Order matters for the editor: the file path first, then SettingsProfile properties, then
        /// the CSVSettings format properties, and the column mappings last. The properties are
        /// found by name string, so renaming one makes GetProperty return null and the following
        /// propInfo.Name throws.
        /// </summary>
        protected override void CreateMainView(CSettingView sv)
        {
            Type myType = this.GetType();

            PropertyInfo propInfo = myType.GetProperty("CSVFileName");
            sv.AddProperty(this, "", propInfo.Name, propInfo, false, false);
            sv.AddClassProperties(this, "", typeof(SettingsProfile));
            sv.AddClassProperties(this, "", typeof(CSVSettings));
           
            propInfo =  myType.GetProperty("ColumnSettings");
            sv.AddProperty(this, "", propInfo.Name, propInfo, false, false);
        }
    }

    /// <summary>
    /// Adds the output file path and its own column mapping list; its SubPropertyList attribute
    /// adds a dialog for adding and removing export fields.
    /// </summary>
    public class CSVExportSettings : CSVSettings
    {

        [DisplayName("Ausgabedatei")]
        [Category("Allgemein")]
        [FileDialogOptions(typeof(SaveFilePathEditor), "", "CSV (*.csv)|*.csv|Text (*.txt)|*.txt")]
        [Description("Pfad der Ausgabedatei.")]
        public string OutCSVFileName
        {
            set
            {
                this._sOutCSVFileName = value;
            }
            get
            {
                return this._sOutCSVFileName;
            }
        }
        string _sOutCSVFileName;


        [DisplayName("Felderzuordnung")]
        [Category("Exportoptionen")]
        [Description("Zuordnung der einzelnen Felder zwischen der CSV-Datei und der System-Datenbank.")]
        [SubPropertyList("SystemColumnCaption", "Hinzufügen/Löschen von Exportfeldern", "Export-Felder","Eigenschaften", typeof(DlgSubListSettings), typeof(SubListSettings.DlgSubItemFactory))]
        public List<ColumnSetting> ColumnSettings
        {
            get
            {
                return this._ColumnSettings;
            }
            set
            {
                this._ColumnSettings = value;
            }
        }
        /// <summary>
        /// Each instance gets its own empty list, so export profiles never share mappings.
        /// </summary>
        List<ColumnSetting> _ColumnSettings = new List<ColumnSetting>();

        public CSVExportSettings(CSystemContextData systemContext, CUserContextData userContext, CMandantContextData mandantContext, string sProfileName, ProfileType profType)
            : base(systemContext, userContext, mandantContext, sProfileName, profType)
        { }

        public CSVExportSettings()
        { }

        /// <summary>
        /// Same order as the import view, with the output file path first and ColumnSettings last;
        /// a renamed property breaks the name lookup in the same way.
        /// </summary>
        protected override void CreateMainView(CSettingView sv)
        {
            Type myType = this.GetType();

            PropertyInfo propInfo = myType.GetProperty("OutCSVFileName");
            sv.AddProperty(this, "", propInfo.Name, propInfo, false, false);
            sv.AddClassProperties(this, "", typeof(SettingsProfile));
            sv.AddClassProperties(this, "", typeof(CSVSettings));

            propInfo = myType.GetProperty("ColumnSettings");
            sv.AddProperty(this, "", propInfo.Name, propInfo, false, false);
        }
    }
}
