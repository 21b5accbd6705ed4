// Added for the build: the fields of the custom (configured) entry mask UDCustomerMainCtrl and the
// creator that builds them from the mask's field list (ErfFelder.GetByErfMaske). Their declaring
// files are not in the snapshot; written from UDCustomerMainCtrl, the only user:
//  - eFieldTypes: the field kinds it tells apart (IFieldBase.FieldType). Kinds that the capture masks
//    know take their number (enumMaskenElemente for ART, ErfassungsMaskType.Konto for the account
//    field's EXT_ART); group, text button and ASCII edit have none and get numbers of their own.
//  - UAEditField: a label above a text box at the field's place, keyed by the field name (Tag),
//    Enter moves to the next field (SetFocusByNextAktiv); multi-line for UA_EditMultiLine.
//  - UAKonto: the account field; its index holds the account number and its description
//    ("<name> Bez.", the key the capture masks use for descriptions), the name read from the
//    connector's accounts; Leave reports the account to the mask.
//  - CFieldCreator: an account field for EXT_ART Konto, an edit field of kind ART for the others.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.Felder.Implementation;
using Dralalio.Felder.Interfaces;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Konten;
using UAManagement.Archiv;
using UAManagement.Helpers;

namespace Dralalio.Felder.Implementation
{
    public static class eFieldTypes
    {
        public const int UA_EditText = (int)enumMaskenElemente.ARC_FELD_STRING;
        public const int UA_EditMultiLine = (int)enumMaskenElemente.ARC_FELD_MULTI_STRING;
        public const int UA_EditNumeric = (int)enumMaskenElemente.ARC_FELD_NUM;
        public const int UA_EditNumericCalc = (int)enumMaskenElemente.ARC_FELD_FLOAT;
        public const int UA_List = (int)enumMaskenElemente.ARC_FELD_COMBO_FIX;
        public const int UA_DatePicker = (int)enumMaskenElemente.ARC_FELD_DATUM;
        public const int UA_KontoIt = (int)ErfassungsMaskType.Konto;
        public const int UA_Group = 10301;
        public const int UA_TextButton = 10302;
        public const int UA_EditAscii = 10303;
    }

    public class UAEditField : IFieldBaseGUI
    {
        protected readonly Panel _panel = new Panel();
        protected readonly Label _label = new Label();
        protected readonly TextBox _edit = new TextBox();
        private readonly IExternFibu _externFibu;
        private readonly CMandantContext _mandContext;
        private string _sLoaded = "";

        public event EventHandler SetFocusByNextAktiv;

        public UAEditField(FeldInfo feldInfo, int nFieldType, IExternFibu externFibu, CMandantContext mandContext)
        {
            Name = feldInfo.Name;
            Description = string.IsNullOrEmpty(feldInfo.Label) ? feldInfo.Name : feldInfo.Label;
            FieldType = nFieldType;
            _externFibu = externFibu;
            _mandContext = mandContext;

            int width = Math.Max(feldInfo.XE - feldInfo.XA, 60);
            int height = Math.Max(feldInfo.YE - feldInfo.YA, 20);
            bool multiLine = nFieldType == eFieldTypes.UA_EditMultiLine;
            Rect = new Rectangle(feldInfo.XA, feldInfo.YA, width, height);

            _label.Text = Description;
            _label.AutoSize = false;
            _label.SetBounds(0, 0, width, 15);
            _edit.Name = Name;
            _edit.Tag = Name;
            _edit.Multiline = multiLine;
            _edit.SetBounds(0, 16, width, multiLine ? Math.Max(height, 40) : 20);
            _edit.KeyDown += Edit_KeyDown;

            _panel.Name = "_fld_" + Name;
            _panel.Tag = Name;
            _panel.SetBounds(Rect.X, Rect.Y, width, _edit.Bottom + 2);
            _panel.Controls.Add(_label);
            _panel.Controls.Add(_edit);
        }

        public string Name { get; }
        public string Description { get; }
        public int FieldType { get; }
        public Rectangle Rect { get; }
        public IExternFibu ExternFibu { get { return _externFibu; } }
        public CMandantContext MandContext { get { return _mandContext; } }
        public Control Ctrl { get { return _panel; } }

        public virtual bool IsDirty
        {
            get { return _edit.Text != _sLoaded; }
        }

        public virtual Dictionary<string, string> GetIndex()
        {
            return new Dictionary<string, string> { { Name, _edit.Text } };
        }

        public virtual bool SetIndex(Dictionary<string, string> index)
        {
            string s;
            if (index == null || !index.TryGetValue(Name, out s))
                return false;
            _edit.Text = s ?? "";
            _sLoaded = _edit.Text;
            return true;
        }

        private void Edit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !_edit.Multiline)
            {
                e.SuppressKeyPress = true;
                SetFocusByNextAktiv?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class UAKonto : UAEditField, IIndexAlias
    {
        private readonly Label _bez = new Label();
        private readonly ArcFieldInfo[] _alias;

        /// <summary>Raised when the account editor loses the focus.</summary>
        public event EventHandler<EventArgs> Leave;

        public UAKonto(FeldInfo feldInfo, IExternFibu externFibu, CMandantContext mandContext)
            : base(feldInfo, eFieldTypes.UA_KontoIt, externFibu, mandContext)
        {
            _alias = new[]
            {
                new ArcFieldInfo { Name = feldInfo.Name, ArcType = enumMaskenElemente.ARC_FELD_KONTO_ALL },
                new ArcFieldInfo { Name = feldInfo.Name + " Bez.", ArcType = enumMaskenElemente.ARC_FELD_STRING }
            };
            _bez.AutoSize = false;
            _bez.SetBounds(0, _edit.Bottom + 1, _edit.Width, 15);
            _panel.Height = _bez.Bottom + 2;
            _panel.Controls.Add(_bez);
            _edit.Leave += (s, e) =>
            {
                _bez.Text = LookUpName(_edit.Text);
                Leave?.Invoke(this, EventArgs.Empty);
            };
        }

        public ArcFieldInfo[] IndexAlias { get { return _alias; } }

        public override Dictionary<string, string> GetIndex()
        {
            return new Dictionary<string, string> { { _alias[0].Name, _edit.Text }, { _alias[1].Name, _bez.Text } };
        }

        public override bool SetIndex(Dictionary<string, string> index)
        {
            string s;
            if (index == null || !index.TryGetValue(_alias[0].Name, out s))
                return false;
            base.SetIndex(new Dictionary<string, string> { { Name, s } });
            _bez.Text = index.TryGetValue(_alias[1].Name, out s) && !string.IsNullOrEmpty(s) ? s : LookUpName(_edit.Text);
            return true;
        }

        private string LookUpName(string sKonto)
        {
            long nr;
            if (ExternFibu == null || ExternFibu.Konten == null || !long.TryParse(sKonto, out nr))
                return "";
            CPersonenkonto pk = ExternFibu.Konten.TryGetPersonenkonto(nr);
            return pk != null ? pk.Bezeichung : "";
        }
    }
}

namespace Dralalio.Felder.FieldFactories
{
    public class CFieldCreator
    {
        private readonly IExternFibu _externFibu;
        private readonly CMandantContext _mandContext;

        public CFieldCreator(IExternFibu externFibu, CMandantContext mandContext)
        {
            _externFibu = externFibu;
            _mandContext = mandContext;
        }

        public IFieldBaseGUI CreateField(FeldInfo feldInfo)
        {
            if (feldInfo.EXT_ART == eFieldTypes.UA_KontoIt)
                return new UAKonto(feldInfo, _externFibu, _mandContext);
            return new UAEditField(feldInfo, feldInfo.ART, _externFibu, _mandContext);
        }
    }
}
