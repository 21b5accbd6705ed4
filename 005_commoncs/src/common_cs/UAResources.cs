using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using common_cs.Context;
using UAManagement.Logging;

namespace common_cs
{
    /// <summary>
    /// Message boxes of the system context: UAMessageBox shows them, IdleMessageBox (services,
    /// no user interface) writes them to the log.
    /// </summary>
    public interface IUAMessageBox
    {
        DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
        DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton btn);
        void ShowError(string text, string caption);
        void ShowWarning(string text, string caption);
        void ShowArcDocResult(int iDiffCount);
        void ShowArcDocResult(int nCountAll, int nCountInt, int? nCountExt, string sDetails);
        bool EnableArcResult { get; set; }
    }

    /// <summary>
    /// Message box without user interface: the text goes to the log and no button is pressed
    /// (DialogResult.None).
    /// </summary>
    public class IdleMessageBox : IUAMessageBox
    {
        public bool EnableArcResult { get; set; } = true;

        private static void Log(MessageBoxIcon icon, string caption, string text)
        {
            LogEntryType t = (icon == MessageBoxIcon.Error || icon == MessageBoxIcon.Stop || icon == MessageBoxIcon.Hand) ? LogEntryType.ERROR
                           : (icon == MessageBoxIcon.Warning || icon == MessageBoxIcon.Exclamation) ? LogEntryType.WARNING : LogEntryType.INFO;
            CLogger.WriteLogEntry(t, caption + ": " + text);
        }

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Log(icon, caption, text);
            return DialogResult.None;
        }

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton btn)
        {
            return Show(text, caption, buttons, icon);
        }

        public void ShowError(string text, string caption) { Log(MessageBoxIcon.Error, caption, text); }

        public void ShowWarning(string text, string caption) { Log(MessageBoxIcon.Warning, caption, text); }

        public void ShowArcDocResult(int iDiffCount)
        {
            if (EnableArcResult)
                Log(MessageBoxIcon.Information, "Archivierung", iDiffCount + " Heftung(en) archiviert");
        }

        public void ShowArcDocResult(int nCountAll, int nCountInt, int? nCountExt, string sDetails)
        {
            if (EnableArcResult)
                Log(MessageBoxIcon.Information, "Archivierung", string.Format("Es wurden {0} von {1} Heftungen archiviert. {2}", nCountInt, nCountAll, sDetails));
        }
    }

    /// <summary>
    /// Progress display of the system context: up to two bars (BarCount) started with Start and
    /// advanced with Step; Start2/Step2/Stop2 drive the lower bar alone. CancelOperation is set
    /// when the user presses the cancel button.
    /// </summary>
    public partial interface IUAProgressInfo
    {
        int BarCount { get; set; }
        bool ShowProgress { get; set; }
        bool CancelOperation { get; set; }
        bool IsCanceldByUser { get; set; }
        object CallingObject { get; set; }

        int Start(int min, int max, string text, bool cancel = false);
        int Start(int step, int begin, int end, string text, bool cancel);
        int Start(long delta, long min, long max, string text, bool cancelButton);
        void Step(int step = -1, string title = null, bool refresh = true);
        void Step(int level, long step, string text, bool cancelButton);
        void Stop();
        void Stop(int level);

        void Start2(int min, int max, string text);
        void Step2(int step, string text);
        void Stop2();
    }

    /// <summary>Progress without user interface (services): keeps the counters only.</summary>
    public partial class IdleProgressBar : IUAProgressInfo
    {
        public int BarCount { get; set; } = 1;
        public bool ShowProgress { get; set; }
        public bool CancelOperation { get; set; }
        public bool IsCanceldByUser { get; set; }
        public object CallingObject { get; set; }

        public int Start(int min, int max, string text, bool cancel = false) { return 1; }
        public int Start(int step, int begin, int end, string text, bool cancel) { return step; }
        public int Start(long delta, long min, long max, string text, bool cancelButton) { return (int)delta; }
        public void Step(int step = -1, string title = null, bool refresh = true) { }
        public void Step(int level, long step, string text, bool cancelButton) { }
        public void Stop() { CancelOperation = false; }
        public void Stop(int level) { }
        public void Start2(int min, int max, string text) { }
        public void Step2(int step, string text) { }
        public void Stop2() { }
    }

    /// <summary>
    /// Progress window with two bars. A step of -1 advances a bar by one. The window shows while
    /// a bar runs (and ShowProgress is not switched off) and closes when all bars have stopped.
    /// </summary>
    public partial class UAProgressInfo : IUAProgressInfo
    {
        private Form _form;
        private readonly ProgressBar[] _bars = new ProgressBar[2];
        private readonly Label[] _labels = new Label[2];
        private Button _btnCancel;
        private readonly bool[] _running = new bool[2];

        public int BarCount { get; set; } = 1;
        public bool ShowProgress { get; set; } = true;
        public bool CancelOperation { get; set; }
        public bool IsCanceldByUser { get; set; }
        public object CallingObject { get; set; }

        private void EnsureForm()
        {
            if (_form != null && !_form.IsDisposed)
                return;
            _form = new Form
            {
                Text = "Bitte warten ...",
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                ControlBox = false,
                ShowInTaskbar = false,
                TopMost = true,
                ClientSize = new Size(420, 150)
            };
            for (int i = 0; i < 2; i++)
            {
                _labels[i] = new Label { AutoEllipsis = true };
                _labels[i].SetBounds(12, 10 + i * 55, 396, 18);
                _bars[i] = new ProgressBar();
                _bars[i].SetBounds(12, 30 + i * 55, 396, 20);
                _form.Controls.Add(_labels[i]);
                _form.Controls.Add(_bars[i]);
            }
            _btnCancel = new Button { Text = "Abbrechen", Visible = false };
            _btnCancel.SetBounds(333, 118, 75, 25);
            _btnCancel.Click += (s, e) => { CancelOperation = true; IsCanceldByUser = true; };
            _form.Controls.Add(_btnCancel);
        }

        private int Index(int level)
        {
            // level 1 (or 0) is the upper bar, 2 the lower one
            return (level >= 2 && BarCount >= 2) ? 1 : 0;
        }

        private int Run(int idx, int min, int max, string text, bool cancel)
        {
            if (!ShowProgress)
                return idx + 1;
            EnsureForm();
            ProgressBar bar = _bars[idx];
            bar.Minimum = Math.Min(min, max);
            bar.Maximum = Math.Max(min, max);
            bar.Value = bar.Minimum;
            _labels[idx].Text = text ?? "";
            _running[idx] = true;
            if (cancel)
            {
                CancelOperation = false;
                _btnCancel.Visible = true;
            }
            _bars[1].Visible = _labels[1].Visible = BarCount >= 2 || idx == 1;
            if (!_form.Visible)
                _form.Show();
            Application.DoEvents();
            return idx + 1;
        }

        private void Advance(int idx, long step, string text)
        {
            if (_form == null || _form.IsDisposed || !_running[idx])
                return;
            ProgressBar bar = _bars[idx];
            long v = step < 0 ? bar.Value + 1 : step;
            bar.Value = (int)Math.Max(bar.Minimum, Math.Min(bar.Maximum, v));
            if (text != null)
                _labels[idx].Text = text;
            Application.DoEvents();
        }

        private void End(int idx)
        {
            _running[idx] = false;
            if (_form != null && !_form.IsDisposed && !_running[0] && !_running[1])
            {
                _form.Close();
                _form.Dispose();
                _form = null;
            }
        }

        public int Start(int min, int max, string text, bool cancel = false) { return Run(0, min, max, text, cancel); }
        public int Start(int step, int begin, int end, string text, bool cancel) { return Run(Index(step), begin, end, text, cancel); }
        public int Start(long delta, long min, long max, string text, bool cancelButton) { return Run(Index((int)delta), (int)min, (int)max, text, cancelButton); }
        public void Step(int step = -1, string title = null, bool refresh = true) { Advance(0, step, title); }
        public void Step(int level, long step, string text, bool cancelButton) { Advance(Index(level), step, text); }
        public void Stop() { End(0); End(1); }
        public void Stop(int level) { End(Index(level)); }
        public void Start2(int min, int max, string text) { Run(1, min, max, text, false); }
        public void Step2(int step, string text) { Advance(1, step, text); }
        public void Stop2() { End(1); }
    }

    /// <summary>Export progress (documents and packages) in a small window.</summary>
    public class DlgExportInfo : IDlgExportInfo
    {
        private readonly UAProgressInfo _pi = new UAProgressInfo { BarCount = 2 };
        private string _sAction = "";
        private int _nMaxDoc = 100, _nMaxPkg = 100;

        public bool IsRunning { get; private set; }
        public void SetInfoText(string sInfoText) { _pi.Step(0, 0, sInfoText, false); }
        public void SetMaxCountDocument(int nMaxCount) { _nMaxDoc = nMaxCount; }
        public void SetMaxCountPackage(int nMaxCount) { _nMaxPkg = nMaxCount; }
        public void StepDocument() { _pi.Step(2, -1, _sAction, false); }
        public void StepPackage() { _pi.Step(1, -1, null, false); }
        public void Stop() { _pi.Stop(); IsRunning = false; }
        public void StartPackage(int nMin, int nMax) { _pi.Start(1, nMin, nMax == 0 ? _nMaxPkg : nMax, "Pakete", false); IsRunning = true; }
        public void StartDocument(int nMin, int nMax) { _pi.Start(2, nMin, nMax == 0 ? _nMaxDoc : nMax, "Dokumente", false); IsRunning = true; }
        public void SetDocAction(string sDokAktion) { _sAction = sDokAktion; }
    }

    /// <summary>Export progress of documents with a cancel button (raises CancelClick).</summary>
    public class DlgExportDocCancelableInfo : IDlgExportDocCancelableInfo
    {
        private readonly UAProgressInfo _pi = new UAProgressInfo();
        private string _sAction = "";
        private int _nMaxDoc = 100;
        private bool _bCancelRaised;

        public event EventHandler<CancelEventArgs> CancelClick;

        public bool IsRunning { get; private set; }
        public void SetMaxCountDocument(int nMaxCount) { _nMaxDoc = nMaxCount; }
        public void StartDocument(int nMin, int nMax) { _bCancelRaised = false; _pi.Start(1, nMin, nMax == 0 ? _nMaxDoc : nMax, "Dokumente", true); IsRunning = true; }
        public void SetDocAction(string sDokAktion) { _sAction = sDokAktion; }
        public void SetInfoText(string sInfoText) { _pi.Step(1, 0, sInfoText, true); }

        public void StepDocument()
        {
            _pi.Step(1, -1, _sAction, true);
            if (_pi.CancelOperation && !_bCancelRaised)
            {
                _bCancelRaised = true;
                CancelEventArgs e = new CancelEventArgs(true);
                CancelClick?.Invoke(this, e);
                if (!e.Cancel)
                    _pi.CancelOperation = false;
            }
        }

        public void Stop() { _pi.Stop(); IsRunning = false; }
        public bool GetUserCancelledFlag() { return _pi.CancelOperation; }
    }

    /// <summary>Controls that are disabled while the session is locked.</summary>
    public class GUIBlockableCtrls : IGUIBlockableCtrls
    {
        private readonly List<IGUIBlockableCtrl> _ctrls = new List<IGUIBlockableCtrl>();

        public void Add(IGUIBlockableCtrl control)
        {
            if (control != null && !_ctrls.Contains(control))
                _ctrls.Add(control);
        }

        public void SetBlockedState(bool blocked)
        {
            foreach (IGUIBlockableCtrl c in _ctrls.ToArray())
                c.SetBlockedState(blocked);
        }
    }

    /// <summary>Without user interface nothing is blocked.</summary>
    public class IdleGUIBlockableCtrls : IGUIBlockableCtrls
    {
        public void Add(IGUIBlockableCtrl control) { }
        public void SetBlockedState(bool blocked) { }
    }

    /// <summary>Asks for the password of a protected file (PDF); Pwd holds the input.</summary>
    public class UAPasswordInput : Form
    {
        private readonly Label _lbl = new Label();
        private readonly TextBox _txt = new TextBox { UseSystemPasswordChar = true };

        public string Pwd { get { return _txt.Text; } }

        public UAPasswordInput()
        {
            Text = "Passwort";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 110);
            _lbl.Text = "Die Datei ist geschützt. Bitte geben Sie das Passwort ein:";
            _lbl.SetBounds(12, 10, 336, 30);
            _txt.SetBounds(12, 42, 336, 20);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(192, 76, 75, 25);
            Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(273, 76, 75, 25);
            Controls.AddRange(new Control[] { _lbl, _txt, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            Shown += (s, e) => { _txt.Clear(); _txt.Focus(); };
        }

        public void SetFilename(string sFilename)
        {
            _lbl.Text = string.Format("Die Datei '{0}' ist geschützt. Bitte geben Sie das Passwort ein:", sFilename);
        }
    }
}
