// Added for the build: the field validation of the capture and booking masks and of the account
// dialogs (namespace Dralalio.UACommonUD.IdxFieldValidation), whose declarations are not in the
// snapshot. Written from its callers: a validator watches one edit control, refuses keys that the
// field's rules forbid, checks the text when the control is left or when asked, lets the owner add
// its own message through the ValidatedKeyPressed/ValidatedLeave events and shows the result as an
// icon with a tool tip beside the control. The managers keep the validators of a mask.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using UAManagement.Archiv;

namespace Dralalio.UACommonUD.IdxFieldValidation
{
    /// <summary>Outcome of one check: state, the message shown with it, and whether a key is refused.</summary>
    public class ValidationResult
    {
        public FieldState State { get; set; } = FieldState.NORMAL;

        public string Message { get; set; } = "";

        /// <summary>Set on a key press to keep the key out of the control.</summary>
        public bool Handled { get; set; }
    }

    public class ValidatedEventArgs : EventArgs
    {
        public ValidatedEventArgs(ValidationResult result, string validatedText)
        {
            Result = result;
            ValidatedText = validatedText;
        }

        public ValidationResult Result { get; private set; }

        public string ValidatedText { get; private set; }
    }

    /// <summary>A key typed into a control, with the text the control would hold once it is taken.</summary>
    public class ValidatedKeyPressEventArgs : EventArgs
    {
        public ValidatedKeyPressEventArgs(ValidationResult result, string text, char newChar, int selectionStart, int selectionLength)
        {
            Result = result;
            NewChar = newChar;
            OldText = text ?? "";
            int start = Math.Max(0, Math.Min(selectionStart, OldText.Length));
            int len = Math.Max(0, Math.Min(selectionLength, OldText.Length - start));
            if (newChar == '\b')
            {
                if (len > 0)
                    NewText = OldText.Remove(start, len);
                else if (start > 0)
                    NewText = OldText.Remove(start - 1, 1);
                else
                    NewText = OldText;
            }
            else if (char.IsControl(newChar))
                NewText = OldText;
            else
                NewText = OldText.Remove(start, len).Insert(start, newChar.ToString());
        }

        public ValidationResult Result { get; private set; }

        public char NewChar { get; private set; }

        public string OldText { get; private set; }

        public string NewText { get; private set; }
    }

    /// <summary>
    /// Rules of one field: maximal length, characters that are not allowed (a regular expression
    /// that matches one forbidden character), upper case, required, no blanks, trimmed, digits only.
    /// </summary>
    public class CFieldValidator
    {
        private Control _ctrl;
        private PictureBox _icon;
        private ToolTip _toolTip;
        private bool _ownToolTip;
        private bool _bShowIcon = true;
        private Point? _iconPos;

        public CFieldValidator(int limit, string invalidCharsPattern, bool bUpperCase, bool bRequired, bool bNoSpaces, bool bTrim, bool bNumeric, ToolTip toolTip)
        {
            Limit = limit;
            InvalidCharsPattern = invalidCharsPattern;
            UpperCase = bUpperCase;
            Required = bRequired;
            NoSpaces = bNoSpaces;
            Trim = bTrim;
            Numeric = bNumeric;
            _toolTip = toolTip;
        }

        public event EventHandler<ValidatedEventArgs> ValidatedLeave;

        public event EventHandler<ValidatedKeyPressEventArgs> ValidatedKeyPressed;

        /// <summary>Maximal number of characters; 0 or less for no limit.</summary>
        public int Limit { get; set; }

        public string InvalidCharsPattern { get; set; }

        public bool UpperCase { get; set; }

        public bool Required { get; set; }

        public bool NoSpaces { get; set; }

        public bool Trim { get; set; }

        public bool Numeric { get; set; }

        /// <summary>Rule violations are reported as warnings instead of errors.</summary>
        public bool WarningOnly { get; set; }

        public Control Control { get { return _ctrl; } }

        public ValidationResult LastResult { get; private set; } = new ValidationResult();

        public Size IconSize { get { return new Size(16, 16); } }

        /// <summary>Where the icon goes in the parent of the control; unset, it sits right of the control.</summary>
        public Point CustomInformationIconPosition
        {
            get { return _iconPos ?? Point.Empty; }
            set { _iconPos = value; PlaceIcon(); }
        }

        public void SetIconPosition(Point p)
        {
            CustomInformationIconPosition = p;
        }

        /// <summary>
        /// Attaches the validator to a control. With bHookEvents it checks the keys and the leaving
        /// of the control itself; otherwise the owner calls ValidateKeyPress and Validate.
        /// </summary>
        public void RegisterControl(Control ctrl, bool bHookEvents, bool bShowIcon)
        {
            UnregisterControl();
            _ctrl = ctrl;
            _bShowIcon = bShowIcon;
            if (ctrl == null)
                return;
            if (bHookEvents)
            {
                ctrl.KeyPress += Ctrl_KeyPress;
                ctrl.Leave += Ctrl_Leave;
            }
        }

        public void UnregisterControl()
        {
            if (_ctrl != null)
            {
                _ctrl.KeyPress -= Ctrl_KeyPress;
                _ctrl.Leave -= Ctrl_Leave;
            }
            RemoveIcon();
            _ctrl = null;
        }

        private void Ctrl_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBoxBase tb = _ctrl as TextBoxBase;
            ValidatedKeyPressEventArgs args = new ValidatedKeyPressEventArgs(new ValidationResult(), _ctrl.Text, e.KeyChar,
                tb != null ? tb.SelectionStart : _ctrl.Text.Length, tb != null ? tb.SelectionLength : 0);
            ValidateKeyPress(sender, args);
            if (args.Result.Handled)
                e.Handled = true;
            else if (UpperCase && char.IsLower(e.KeyChar))
                e.KeyChar = char.ToUpper(e.KeyChar, CultureInfo.CurrentCulture);
        }

        private void Ctrl_Leave(object sender, EventArgs e)
        {
            if (_ctrl == null)
                return;
            string text = _ctrl.Text ?? "";
            string cleaned = Clean(text);
            if (cleaned != text)
                _ctrl.Text = cleaned;
            Validate(cleaned);
        }

        /// <summary>
        /// Checks a typed key: a key that breaks the rules is refused (Result.Handled); the owner sees
        /// the key and the resulting text through ValidatedKeyPressed and may add a message.
        /// </summary>
        public void ValidateKeyPress(object sender, ValidatedKeyPressEventArgs args)
        {
            char c = args.NewChar;
            if (!char.IsControl(c))
            {
                if (Numeric && !char.IsDigit(c) && !(InvalidCharsPattern != null && !IsInvalidChar(c)))
                    args.Result.Handled = true;
                else if (IsInvalidChar(c))
                    args.Result.Handled = true;
                else if (NoSpaces && char.IsWhiteSpace(c))
                    args.Result.Handled = true;
                else if (Limit > 0 && args.NewText.Length > Limit)
                    args.Result.Handled = true;
            }
            ValidatedKeyPressed?.Invoke(this, args);
            Show(args.Result);
        }

        /// <summary>Checks the text against the rules, lets the owner add to the result and shows it.</summary>
        public bool Validate(string text)
        {
            ValidationResult result = Check(text ?? "");
            ValidatedLeave?.Invoke(this, new ValidatedEventArgs(result, text ?? ""));
            Show(result);
            return result.State != FieldState.ERROR;
        }

        /// <summary>Clears the shown state.</summary>
        public void ResetError()
        {
            LastResult = new ValidationResult { State = FieldState.RESETED };
            RemoveIcon();
        }

        protected ValidationResult Check(string text)
        {
            ValidationResult r = new ValidationResult();
            FieldState bad = WarningOnly ? FieldState.WARNING : FieldState.ERROR;
            string t = Trim ? text.Trim() : text;
            if (Required && t.Length == 0)
            {
                r.State = bad;
                r.Message = "Das Feld muss ausgefüllt werden.";
            }
            else if (Limit > 0 && t.Length > Limit)
            {
                r.State = bad;
                r.Message = "Die Eingabe ist länger als " + Limit + " Zeichen.";
            }
            else if (Numeric && InvalidCharsPattern == null && t.Any(ch => !char.IsDigit(ch)))
            {
                r.State = bad;
                r.Message = "Es sind nur Ziffern erlaubt.";
            }
            else if (t.Any(IsInvalidChar))
            {
                r.State = bad;
                r.Message = "Die Eingabe enthält ungültige Zeichen.";
            }
            else if (NoSpaces && t.Any(char.IsWhiteSpace))
            {
                r.State = bad;
                r.Message = "Leerzeichen sind nicht erlaubt.";
            }
            return r;
        }

        private bool IsInvalidChar(char c)
        {
            return !string.IsNullOrEmpty(InvalidCharsPattern) && Regex.IsMatch(c.ToString(), InvalidCharsPattern);
        }

        private string Clean(string text)
        {
            string t = Trim ? text.Trim() : text;
            if (UpperCase)
                t = t.ToUpper(CultureInfo.CurrentCulture);
            return t;
        }

        private void Show(ValidationResult r)
        {
            LastResult = r;
            if (r.State == FieldState.NORMAL || r.State == FieldState.RESETED || !_bShowIcon || _ctrl == null || _ctrl.Parent == null)
            {
                RemoveIcon();
                return;
            }
            if (_icon == null)
            {
                _icon = new PictureBox { Size = IconSize, SizeMode = PictureBoxSizeMode.StretchImage, BackColor = Color.Transparent };
                _ctrl.Parent.Controls.Add(_icon);
                _icon.BringToFront();
            }
            Icon ico = r.State == FieldState.ERROR ? SystemIcons.Error : r.State == FieldState.WARNING ? SystemIcons.Warning : SystemIcons.Information;
            _icon.Image = ico.ToBitmap();
            PlaceIcon();
            if (_toolTip == null)
            {
                _toolTip = new ToolTip();
                _ownToolTip = true;
            }
            _toolTip.SetToolTip(_icon, r.Message);
            _toolTip.SetToolTip(_ctrl, r.Message);
        }

        private void PlaceIcon()
        {
            if (_icon == null || _ctrl == null)
                return;
            _icon.Location = _iconPos ?? new Point(_ctrl.Right + 2, _ctrl.Top + Math.Max(0, (_ctrl.Height - IconSize.Height) / 2));
        }

        private void RemoveIcon()
        {
            if (_toolTip != null && _ctrl != null)
                _toolTip.SetToolTip(_ctrl, null);
            if (_icon != null)
            {
                _icon.Parent?.Controls.Remove(_icon);
                _icon.Dispose();
                _icon = null;
            }
            if (_ownToolTip && _toolTip != null)
            {
                _toolTip.Dispose();
                _toolTip = null;
                _ownToolTip = false;
            }
        }
    }

    /// <summary>A validator bound to one standard control from the start; Validate() checks its text.</summary>
    public class CFieldValidatorStdCtrls : CFieldValidator
    {
        public CFieldValidatorStdCtrls(CValidatorManager manager, Control ctrl, int limit, string invalidCharsPattern, bool bUpperCase, bool bRequired,
                                       bool bNoSpaces, bool bTrim, bool bNumeric, ToolTip toolTip, bool bShowIcon)
            : base(limit, invalidCharsPattern, bUpperCase, bRequired, bNoSpaces, bTrim, bNumeric, toolTip)
        {
            Manager = manager;
            RegisterControl(ctrl, true, bShowIcon);
        }

        public CValidatorManager Manager { get; private set; }

        /// <summary>Set for account number fields that the bookkeeping is asked about.</summary>
        public CAbgleich.KontoTyp KontoTyp { get; set; }

        public bool IsKontoField { get; set; }

        public bool Validate()
        {
            return Control == null || Validate(Control.Text);
        }
    }

    /// <summary>Keeps the validators of a dialog or mask.</summary>
    public class CValidatorManager
    {
        protected readonly List<CFieldValidatorStdCtrls> _validators = new List<CFieldValidatorStdCtrls>();

        /// <summary>Raised after a registered control was left and checked.</summary>
        public event EventHandler ValidatedLeave;

        /// <summary>
        /// Registers a control with its rules: maximal length, required, trimmed, upper case, no
        /// blanks, digits only, icon shown, violations reported as warnings only.
        /// </summary>
        public CFieldValidatorStdCtrls RegisterStdControl(Control ctrl, int limit, bool bRequired, bool bTrim, bool bUpperCase, bool bNoSpaces,
                                                          bool bNumeric, bool bShowIcon, bool bWarningOnly)
        {
            UnregisterControl(ctrl);
            CFieldValidatorStdCtrls v = new CFieldValidatorStdCtrls(this, ctrl, limit, null, bUpperCase, bRequired, bNoSpaces, bTrim, bNumeric, null, bShowIcon);
            v.WarningOnly = bWarningOnly;
            Add(v);
            return v;
        }

        protected void Add(CFieldValidatorStdCtrls v)
        {
            v.ValidatedLeave += (s, e) => OnValidatedLeave((CFieldValidatorStdCtrls)s, e);
            _validators.Add(v);
        }

        protected virtual void OnValidatedLeave(CFieldValidatorStdCtrls validator, ValidatedEventArgs e)
        {
            ValidatedLeave?.Invoke(validator.Control, e);
        }

        public CFieldValidatorStdCtrls GetFieldValidator(Control ctrl)
        {
            return _validators.FirstOrDefault(v => v.Control == ctrl);
        }

        public CFieldValidatorStdCtrls GetFieldValidatorByName(string name)
        {
            return _validators.FirstOrDefault(v => v.Control != null && v.Control.Name == name);
        }

        public void UnregisterControl(Control ctrl)
        {
            foreach (CFieldValidatorStdCtrls v in _validators.Where(x => x.Control == ctrl).ToList())
            {
                v.UnregisterControl();
                _validators.Remove(v);
            }
        }

        public void UnregisterControls()
        {
            foreach (CFieldValidatorStdCtrls v in _validators)
                v.UnregisterControl();
            _validators.Clear();
        }

        /// <summary>Checks every registered field that is enabled; false when one of them is in error.</summary>
        public bool ValidateFields()
        {
            bool ok = true;
            foreach (CFieldValidatorStdCtrls v in _validators.ToList())
            {
                if (v.Control != null && !v.Control.Enabled)
                    continue;
                if (!v.Validate())
                    ok = false;
            }
            return ok;
        }

        public void ResetValidator()
        {
            foreach (CFieldValidatorStdCtrls v in _validators)
                v.ResetError();
        }
    }

    /// <summary>
    /// Validator manager of the booking masks: besides the plain rules it checks account number
    /// fields (length of personal and general ledger accounts of the mandant) and, with
    /// KontenNrValidation, asks the bookkeeping whether the account exists.
    /// </summary>
    public class CFibuValidatorManager : CValidatorManager
    {
        private readonly IExternFibu _externFibu;
        private int _pkLen;
        private int _skLen;

        public CFibuValidatorManager(IExternFibu externFibu)
        {
            _externFibu = externFibu;
        }

        public bool KontenNrValidation { get; set; }

        /// <summary>Sets the lengths of personal and general ledger account numbers for the account fields.</summary>
        public void UpdateMaxKontoNrLength(int pkLen, int skLen)
        {
            _pkLen = pkLen;
            _skLen = skLen;
            foreach (CFieldValidatorStdCtrls v in _validators.Where(x => x.IsKontoField))
                v.Limit = KontoLimit(v.KontoTyp);
        }

        private int KontoLimit(CAbgleich.KontoTyp typ)
        {
            switch (typ)
            {
                case CAbgleich.KontoTyp.Sachkonto: return _skLen;
                case CAbgleich.KontoTyp.Debitor:
                case CAbgleich.KontoTyp.Kreditor: return _pkLen;
                default: return Math.Max(_pkLen, _skLen);
            }
        }

        /// <summary>Registers a field of a capture mask with the rules of its description.</summary>
        public CFieldValidatorStdCtrls RegisterUCInputMaskControl(Control ctrl, Feldbeschreibung feld, int limit)
        {
            bool numeric = feld != null && feld.bNumWert && !feld.bDezimalWert && !feld.bWaerungsWert;
            bool required = feld != null && (feld.bIsMuss || feld.bPflichtFeld);
            CFieldValidatorStdCtrls v = RegisterStdControl(ctrl, limit, required, true, false, false, numeric, true, true);
            if (feld != null)
            {
                switch (feld.art)
                {
                    case (int)Feldbeschreibung.eArt.GKONTO:
                    case (int)Feldbeschreibung.eArt.SACHKONTO:
                        MarkKonto(v, CAbgleich.KontoTyp.Sachkonto);
                        break;
                    case (int)Feldbeschreibung.eArt.PERSONENKONTO:
                        MarkKonto(v, CAbgleich.KontoTyp.Undefined);
                        break;
                }
            }
            return v;
        }

        /// <summary>
        /// Registers a field of a booking mask; the field's name tells its kind (Konto, GKonto, BU,
        /// Text, ...).
        /// </summary>
        public CFieldValidatorStdCtrls RegisterUDInputMaskControl(Control ctrl, bool bShowIcon, bool bWarningOnly, bool bUKNRInUse, int pkLen, int skLen, int textLen)
        {
            _pkLen = pkLen;
            _skLen = skLen;
            string name = (ctrl.Name ?? "").ToUpperInvariant();
            CFieldValidatorStdCtrls v;
            if (name.Contains("GKONTO") || name.Contains("GEGENKONTO"))
            {
                // With sub-accounts in use the counter account may carry ".UKNR".
                v = RegisterStdControl(ctrl, 0, false, true, false, true, !bUKNRInUse, bShowIcon, bWarningOnly);
                MarkKonto(v, CAbgleich.KontoTyp.Undefined);
            }
            else if (name.Contains("KONTO"))
            {
                v = RegisterStdControl(ctrl, 0, false, true, false, true, true, bShowIcon, bWarningOnly);
                MarkKonto(v, CAbgleich.KontoTyp.Undefined);
            }
            else if (name.Contains("TEXT"))
                v = RegisterStdControl(ctrl, textLen, false, false, false, false, false, bShowIcon, bWarningOnly);
            else if (name.EndsWith("BU") || name.Contains("BUSCHL"))
                v = RegisterStdControl(ctrl, ctrl is TextBoxBase ? ((TextBoxBase)ctrl).MaxLength : 0, false, true, false, true, true, bShowIcon, bWarningOnly);
            else
                v = RegisterStdControl(ctrl, ctrl is TextBoxBase ? ((TextBoxBase)ctrl).MaxLength : 0, false, true, false, false, false, bShowIcon, bWarningOnly);
            return v;
        }

        /// <summary>Registers every edit field of a booking mask (text boxes and combo boxes, nested ones too).</summary>
        public void RegisterUDInputMaskControls(Control.ControlCollection controls, bool bShowIcon, bool bWarningOnly, int pkLen, int skLen,
                                                bool bUKNRInUse, int textLen, bool bDatevUO5, bool bVallera)
        {
            foreach (Control c in controls)
            {
                if (c is TextBoxBase || c is ComboBox)
                {
                    if (!string.IsNullOrEmpty(c.Name) && c.Visible)
                        RegisterUDInputMaskControl(c, bShowIcon, bWarningOnly, bUKNRInUse, pkLen, skLen, textLen);
                }
                else if (c.HasChildren && !(c is UserControl && c is IUDBuAnsicht))
                    RegisterUDInputMaskControls(c.Controls, bShowIcon, bWarningOnly, pkLen, skLen, bUKNRInUse, textLen, bDatevUO5, bVallera);
            }
        }

        private void MarkKonto(CFieldValidatorStdCtrls v, CAbgleich.KontoTyp typ)
        {
            v.IsKontoField = true;
            v.KontoTyp = typ;
            v.Limit = KontoLimit(typ);
            v.ValidatedLeave += KontoField_ValidatedLeave;
        }

        /// <summary>Account fields: with KontenNrValidation an unknown account number is a warning.</summary>
        private void KontoField_ValidatedLeave(object sender, ValidatedEventArgs e)
        {
            if (!KontenNrValidation || _externFibu == null || _externFibu.Konten == null || e.Result.State != FieldState.NORMAL)
                return;
            string text = (e.ValidatedText ?? "").Trim();
            int dot = text.IndexOf('.');
            if (dot >= 0)
                text = text.Substring(0, dot);
            long nr;
            if (text.Length == 0 || !long.TryParse(text, out nr))
                return;
            CFieldValidatorStdCtrls v = (CFieldValidatorStdCtrls)sender;
            bool exists;
            switch (v.KontoTyp)
            {
                case CAbgleich.KontoTyp.Sachkonto: exists = _externFibu.Konten.SachkontoExists(nr); break;
                case CAbgleich.KontoTyp.Debitor: exists = _externFibu.Konten.DebitorExists(nr); break;
                case CAbgleich.KontoTyp.Kreditor: exists = _externFibu.Konten.KreditorExists(nr); break;
                default: exists = _externFibu.Konten.KontoExists(nr); break;
            }
            if (!exists)
            {
                e.Result.State = FieldState.WARNING;
                e.Result.Message = "Das Konto " + nr + " ist nicht vorhanden.";
            }
        }
    }
}
