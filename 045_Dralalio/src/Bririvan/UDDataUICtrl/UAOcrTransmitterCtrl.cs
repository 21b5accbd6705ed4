/*
 * Hosts editor controls and links them to an outside OCR source through events. Each editor of a
 * listed type that is added as a direct child gets hover, click, focus and key handlers, and its
 * inner controls pass their clicks and hovers on to it. Hovering over or clicking an OCR field
 * raises OcrTextSelected with the field's text and tag. The bitmap sent back to
 * OnTextBitmapReceived is scaled and shown as a tooltip beside that field. Focusing a field makes
 * it the active control, and text later passed to OnOcrTextReceived is written into it, while F3
 * raises the find events.
 */
using common_cs;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Common;

namespace Dralalio.Bririvan.UDDataUICtrl
{
	public partial class UAOcrTransmitterCtrl : UVComponent, IOcrTransmitterExt, IOcrTransmitter
	{
		public event EventHandler<ActivationStateChangedEventArgs>? ActivationStateChanged;
		public event EventHandler<OcrTextSelectedEventArgs>? OcrTextSelected;

        /// <summary>
        /// While true, OcrTextSelected is not raised from hover, leave, focus or the zoom setter,
        /// but the hovered and active controls are still updated.
        /// </summary>
        public bool SuspendTextSelectedEvent { get { return _SuspendTextSelectedEvent; } set { _SuspendTextSelectedEvent = value; } }

        public bool HighlightText { get => _bHighlightText; set => _bHighlightText = value; }
        public bool ToolTipEnabled { get => _bToolTipEnabled; set => _bToolTipEnabled = value; }
        /// <summary>
        /// Turning zoom off raises OcrTextSelected with null text and all flags false, unless
        /// events are suspended. While zoom is on, the hover, click and mouse-leave handlers do
        /// nothing, so no tooltip text is requested.
        /// </summary>
        public bool ZoomToHighlightedText
        {
            get => _bZoomToHighlightedText;
            set
            {
                _bZoomToHighlightedText = value;
                if (!_SuspendTextSelectedEvent)
                {
                    if (OcrTextSelected != null && !_bZoomToHighlightedText)
                    {
                        OcrTextSelectedEventArgs oEv = new OcrTextSelectedEventArgs(null, false, false, false, null);
                        oEv.AllowThreadExecution = this.AllowOCRThreadExecution;
                        OcrTextSelected(this, oEv);
                    }
                }
            }
        }

        /// <summary>
        /// _ActiveControl is the focused OCR field that takes incoming text, and _hoveredControl is
        /// the field whose tooltip bitmap is awaited or shown. They are tracked separately, so
        /// hovering over one field while another has focus changes only the hover.
        /// </summary>
        private Control? _ActiveControl = null;
        private Control? _hoveredControl = null;
        private Color _OldActiveColor = Color.Empty;

        /// <summary>
        /// A 1x1 placeholder is put into the tooltip appearance in place of disposed bitmaps, and
        /// comparing against it tells whether a real image is loaded.
        /// </summary>
        private Bitmap _EmptyTooltipImage = new Bitmap(1, 1);
        private bool _SuspendTextSelectedEvent = false;
        private bool _bHighlightText = true;
        private bool _bToolTipEnabled = true;
        private bool _bZoomToHighlightedText = false;
        private bool _AllowThreadExecution = true;
        /// <summary>
        /// Reset when a field becomes active and set by the first F3, so it decides whether F3
        /// means find first or find next.
        /// </summary>
        private bool _FindFirstTextFired = false;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private UltraToolTipInfo _TipInfo;
        private System.ComponentModel.IContainer components = null;

        public UAOcrTransmitterCtrl() : base([LicenseModel.MembershipOptionBeratungEnabled, LicenseModel.RightAOcrTransmitter])
        {
            InitializeComponent();

            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ultraToolTipManager1 = new UltraToolTipManager();
            _TipInfo = new UltraToolTipInfo("", ToolTipImage.Default, "", DefaultableBoolean.False);
            // Both delays are 10,000,000 ms, so the manager's own timing in practice neither shows
            // nor hides the tip, and SetUltraToolTip shows it explicitly.
            this.ultraToolTipManager1.AutoPopDelay = 10000000;
            this.ultraToolTipManager1.ContainingControl = this;
            this.ultraToolTipManager1.InitialDelay = 10000000;
        }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Copied onto the args of every OcrTextSelected event raised here.
        /// </summary>
        public bool AllowOCRThreadExecution	{ get => _AllowThreadExecution;	set => _AllowThreadExecution = value; }

        private void ctrl_KeyDown(object? sender, KeyEventArgs e)
        {
            // 114 is Keys.F3, and the key acts only while a field is active. Once the first search
            // has fired, plain F3 asks for the next match and Ctrl+F3 for the previous one.
            if (e.KeyValue == 114 && _ActiveControl != null) // Taste F3
            {
                if (_FindFirstTextFired)// OCR-Text wurde bereits gefunden
                {
                    if (e.Control) // die markierte Box suchen
                    {
                        if (FindPreviousTextPressed != null)
                            FindPreviousTextPressed(this, new EventArgs());
                    }
                    else // den OCR-Text suchen
                    {
                        if (FindNextTextPressed != null)
                            FindNextTextPressed(this, new EventArgs());
                    }
                }
                else// OCR-Text wurde noch nicht gesucht
                {
                    if (FindFirstTextPressed != null)
                        FindFirstTextPressed(this, new EventArgs());

                    _FindFirstTextFired = true;
                }
            }
        }

        /// <summary>
        /// Matching uses the simple name of the runtime type, so a subclass with another name is
        /// not hooked. Unsubscribing with new delegates works because delegates compare equal by
        /// target and method. ControlAdded is hooked so that inner parts added to the editor later
        /// also forward their input.
        /// </summary>
        protected virtual void RegisterEvents(Control ctrl, bool adding)
        {
            if (ctrl == null)
                return;

            if (base.DesignMode)
				return;

            string sTypeName = ctrl.GetType().Name;
            switch (sTypeName)
            {
                case "UltraCombo":
                case "UltraCalculatorDropDown":  // hier ist MouseHover nicht möglich, da die Komponente bereits einen dgl. Event besitzt. Nur Focus möglich
                case "UltraTextEditor":
                case "UltraCalendarCombo":
                case "UltraComboEditor":
                case "CErfasUltraComboBox":
                case "ErfassUltraTextEdit":
                case "ErfassUltraTimePick":
                case "CCalcEditor":
                case "ErfassUltraCalendarCombo":

					if (adding)
                    {
						ctrl.Enter += new EventHandler(ctrl_Enter);
						ctrl.Leave += new EventHandler(ctrl_Leave);
						ctrl.MouseHover += new EventHandler(ctrl_MouseHover);
						ctrl.MouseLeave += new EventHandler(ctrl_MouseLeave);
						ctrl.KeyDown += new KeyEventHandler(ctrl_KeyDown);
						ctrl.ControlAdded += new ControlEventHandler(Control_ControlAdded);
                        ctrl.ControlRemoved += new ControlEventHandler(Control_ControlRemoved);
                        ctrl.Click += new EventHandler(MainCtrl_Click);

                        // Attaching the shared _TipInfo lets the manager show the tooltip over
                        // this editor.
                        if (_TipInfo != null)
						    ultraToolTipManager1.SetUltraToolTip(ctrl, _TipInfo);
					}
                    else
                    {
						ctrl.MouseHover -= new EventHandler(ctrl_MouseHover);
						ctrl.MouseLeave -= new EventHandler(ctrl_MouseLeave);
                        ctrl.Enter -= new EventHandler(ctrl_Enter);
						ctrl.Leave -= new EventHandler(ctrl_Leave);
						ctrl.KeyDown -= new KeyEventHandler(ctrl_KeyDown);
						ctrl.ControlAdded -= new ControlEventHandler(Control_ControlAdded);
                        ctrl.ControlRemoved -= new ControlEventHandler(Control_ControlRemoved);
						ctrl.Click -= new EventHandler(MainCtrl_Click);
					}
                
					break;
            }

        }






        /// <summary>
        /// Only direct children reach this override, so editors nested inside other containers are
        /// not hooked.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
		{
            if (!base.DesignMode)
            {
                RegisterEvents(e.Control, true);
            }
            base.OnControlAdded(e);
		}

        protected override void OnControlRemoved(ControlEventArgs e)
        {
                RegisterEvents(e.Control, false);
            base.OnControlRemoved(e);
        }


        private void Control_ControlRemoved(object? sender, ControlEventArgs e)
        {
            e.Control.Click -= SubControl_Click;

            e.Control.MouseHover -= Control_MouseHover;
        }

        /// <summary>
        /// Inner parts of an editor forward click and hover to the editor through Parent in
        /// SubControl_Click and Control_MouseHover.
        /// </summary>
        private void Control_ControlAdded(object? sender, ControlEventArgs e)
        {
            e.Control.Click += SubControl_Click;

            e.Control.MouseHover += Control_MouseHover;

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }


        /// <summary>
        /// If the field are not highlighted the new text is only active if the user take the focus on to the control
        /// </summary>
        private void MainCtrl_Click(object? sender, EventArgs e)
        {
            // A click follows the same path as a hover, so a tooltip can be requested even when
            // MouseHover does not fire.
            if (_bToolTipEnabled && !_bZoomToHighlightedText)
                SetCtrlHovered((Control)sender);
        }

        private void SubControl_Click(object? sender, EventArgs e)
        {
            if (_bToolTipEnabled && !_bZoomToHighlightedText)
                SetCtrlHovered(((Control)sender).Parent);
        }


		private void ctrl_MouseHover(object? sender, EventArgs e)
		{
            if (_bToolTipEnabled && !_bZoomToHighlightedText)
				SetCtrlHovered((Control)sender);
		}

		private void Control_MouseHover(object? sender, EventArgs e)
		{
			if (_bToolTipEnabled && !_bZoomToHighlightedText)
				SetCtrlHovered(((Control)sender).Parent);
		}

        private void ctrl_MouseLeave(object? sender, EventArgs e)
		{
            if (_bToolTipEnabled && !_bZoomToHighlightedText)
				SetCtrlLeaved((Control)sender);
		}

		private void ctrl_Leave(object? sender, EventArgs e)
		{
		}



		/// <summary>
		/// ActivationStateChanged(false) is always raised first, and SetCtrlActive then raises true
		/// only for an OCR field, because _ActiveControl is null at that point. Entering a non-OCR
		/// field leaves nothing active, so no text is selected and OnOcrTextReceived ignores input.
		/// </summary>
		private void ctrl_Enter(object? sender, EventArgs e)
		{
			SetCtrlInaktiv();
			SetCtrlActive((Control)sender);

			if (_ActiveControl != null)
			{
                if (!_SuspendTextSelectedEvent)
                {
                    if (OcrTextSelected != null)
					{
                        OcrTextSelectedEventArgs oEv = new OcrTextSelectedEventArgs(GetOCRCtrlText(_ActiveControl), _bHighlightText, _bToolTipEnabled, _bZoomToHighlightedText, GetOCRCtrlTag(_ActiveControl));
                        oEv.AllowThreadExecution = this.AllowOCRThreadExecution;
                        OcrTextSelected(this, oEv);
						}
                }
            }
		}

		/// <summary>
		/// Repeated hovers over the same field return early, so OcrTextSelected is raised once per
		/// visit, and SetCtrlLeaved clears the field so that the next hover counts again. The old
		/// tip is disabled and its bitmap released before the new request, so a stale image is not
		/// shown for the new field.
		/// </summary>
		private void SetCtrlHovered(Control ctrl)
		{
			if (_hoveredControl == ctrl)
				return;

			if (!IsOCRField(ctrl))
				return;

			_hoveredControl = ctrl;

			_TipInfo.Enabled = DefaultableBoolean.False;

			DisposeToolTipImage();


			if (!_SuspendTextSelectedEvent)
            {
				if (OcrTextSelected != null)
				{
                    OcrTextSelectedEventArgs oEv = new OcrTextSelectedEventArgs(GetOCRCtrlText(_hoveredControl), _bHighlightText, _bToolTipEnabled, _bZoomToHighlightedText, GetOCRCtrlTag(_hoveredControl));
                    oEv.AllowThreadExecution = this.AllowOCRThreadExecution;
                    OcrTextSelected(this, oEv);
                }
            }
		}

		/// <summary>
		/// The placeholder is swapped in before the old bitmap is disposed, so the manager never
		/// holds a disposed bitmap, and the placeholder itself is never disposed here.
		/// </summary>
		private void DisposeToolTipImage()
		{
			if (ultraToolTipManager1.Appearance.Image != null && ultraToolTipManager1.Appearance.Image != _EmptyTooltipImage)
			{
				Bitmap oldBitmap = (Bitmap)ultraToolTipManager1.Appearance.Image;
                ultraToolTipManager1.Appearance.Image = _EmptyTooltipImage;
				oldBitmap.Dispose();
			}
		}


		private void SetUltraToolTip(Control ctrl)
		{
			_TipInfo.Enabled = DefaultableBoolean.True;

			try
			   {

			  	// The tip is shown only when a real bitmap is loaded, at the field's top-right
			  	// corner in screen coordinates. Exceptions are swallowed, so a tooltip failure
			  	// does not reach the caller.
			  	if (ultraToolTipManager1.Appearance.Image != null && ultraToolTipManager1.Appearance.Image != _EmptyTooltipImage)
					ultraToolTipManager1.ShowToolTip(ctrl, ctrl.PointToScreen(new Point(ctrl.Size.Width, 0)));

			   }
			catch (System.Exception)
			{
				// Nothing
			}
		}


		/// <summary>
		/// This is the reply to OcrTextSelected and is ignored when no field is hovered. The
		/// incoming bitmap is replaced by a scaled copy and then disposed, so the sender must not
		/// use it afterwards.
		/// </summary>
		public virtual void OnTextBitmapReceived(object? sender, OcrTextReceivedEventArgs args)
		{
			if (_hoveredControl != null)
			{
               	try
				   {
					if (args?.Bitmap == null)
                        return;

                    double percentage = 1;

					// Splitting on both '\r' and '\n' means a "\r\n" break yields three entries,
					// one of them empty, and so counts as two extra lines in the scale.
					string[] txtArr = GetOCRCtrlText(_hoveredControl).Split('\r', '\n');

					// Unless BitmapFromERechnung is set, the image is scaled to about 15 px for
					// the first line plus 70% per extra entry. For example, a height of 30 and one
					// line give 15/30 × 1 = 0.5, so 200×30 becomes 100×15. "a\nb" gives 0.85, and
					// "a\r\nb" gives 15/30 × 2.4 = 1.2.
					if (!args.BitmapFromERechnung)
						percentage = (15d / args.Bitmap.Height) * (1d + ((txtArr.Length - 1) * 0.7));

					Bitmap bitmap = new Bitmap(args.Bitmap, (int)(args.Bitmap.Width * percentage), (int)(args.Bitmap.Height * percentage));

					args.Bitmap.Dispose();

				    DisposeToolTipImage();

				    ultraToolTipManager1.Appearance.Image = bitmap;

					if (ultraToolTipManager1.Appearance.Image != _EmptyTooltipImage && _bToolTipEnabled)
						SetUltraToolTip(_hoveredControl);
				}
				catch
				{
				}
			}
        }

		/// <summary>
		/// If a field was hovered, OcrTextSelected is raised with null text and false flags so
		/// listeners drop the highlight. _hoveredControl is cleared last, so a later hover on the
		/// same field starts again and bitmaps that arrive late are ignored.
		/// </summary>
		private void SetCtrlLeaved(Control ctrl)
		{
			_TipInfo.Enabled = DefaultableBoolean.False;
			
			DisposeToolTipImage();


			if (!_SuspendTextSelectedEvent)
            {
				if (OcrTextSelected != null && _hoveredControl != null)
                {
                    OcrTextSelectedEventArgs oEv = new OcrTextSelectedEventArgs(null, false, false);
                    oEv.AllowThreadExecution = this.AllowOCRThreadExecution;
                    OcrTextSelected(this, oEv);
                }
            }

            _hoveredControl = null;
    	}



        /// <summary>
        /// Fields are told apart by their Tag text. An untagged field counts as an OCR field, while
        /// NO_OCR and the four listed tags are excluded from hover and activation.
        /// </summary>
        private bool IsOCRField(Control ctrl)
        {
            switch (GetOCRCtrlTag(ctrl))
            {
                // dieses Feld wird bei der Berechnung in Rechnungsinfo nicht berücksichtigt
                case "NO_OCR":
					return false;

                // folgende Felder werden direkt in den Erfassungsformularen behandelt
                case "Gegenkonto":
                case "Konto":
                case "SH":
                case "BU":
						return false;
            }

			return true;
        }

		/// <summary>
		/// Activation true is raised only when nothing was active, and the F3 state is reset so the
		/// next F3 searches from the start.
		/// </summary>
		private void SetCtrlActive(Control ctrl)
		{
            if (!IsOCRField(ctrl))
                return;

            if (ActivationStateChanged != null && _ActiveControl == null)
				ActivationStateChanged(this, new ActivationStateChangedEventArgs(true));

			_ActiveControl = ctrl;

			_FindFirstTextFired = false;

			SetActiveCtrlBorder(true);
		}

		/// <summary>
		/// False is raised even when nothing was active, since ctrl_Enter calls this on every focus
		/// change into a hooked editor.
		/// </summary>
		private void SetCtrlInaktiv()
		{
			if (ActivationStateChanged != null)
				ActivationStateChanged(this, new ActivationStateChangedEventArgs(false));

			SetActiveCtrlBorder(false);

            _ActiveControl = null;
		}





		public virtual void OnOcrTextReceived(object? sender, OcrTextReceivedEventArgs args)
		{
			// Do not change Text Property if no Ctrl is selected
			// Also no change is allowed if the container - Ctrl is disabled
            // Need to Check if Parent Task (Controler is visible)
            if (_ActiveControl != null && this.Visible && this.Enabled && _ActiveControl.Enabled)
            {
                this.SetOCRCtrlText(args, _ActiveControl);
            }
        }


        /// <summary>
        /// Zum setzen des Ctrl Texte
        /// </summary>
        public virtual void SetOCRCtrlText (OcrTextReceivedEventArgs args, Control ctrl)
        {
            // Incoming text is trimmed and then replaces the control's whole text, and subclasses
            // can override this to write it differently.
            ctrl.Text = args.Text.Trim();
        }


        /// <summary>
        /// Liest den Text aus dem Ctrl
        /// </summary>
        public virtual string GetOCRCtrlText(Control ctrl)
        {
			return ctrl.Text;
        }

        /// <summary>
        /// Liest den Tag aus dem Ctrl
        /// </summary>
        public virtual string GetOCRCtrlTag (Control ctrl)
        {
            // An untagged control yields an empty string, which IsOCRField treats as an OCR field.
            if (ctrl.Tag != null)
                return ctrl.Tag.ToString();
            else 
                return string.Empty;
        }


		protected override void OnVisibleChanged(EventArgs e)
		{
            base.OnVisibleChanged(e);
            // Deactivation on hide happens only when ActivationStateChanged has a subscriber.
            // Otherwise _ActiveControl stays set, though OnOcrTextReceived still refuses text
            // while the control is hidden.
            if (ActivationStateChanged != null && !this.Visible && _ActiveControl != null)
            {
                SetCtrlInaktiv();
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);

			// The same rule as for visibility applies when the control is disabled.
			if (ActivationStateChanged != null && !this.Enabled && _ActiveControl != null)
			{
				SetCtrlInaktiv();
			}
		}


		private void UAOcrTransmitterCtrl_Load(object? sender, EventArgs e)
        {
			if (!base.DesignMode)
            {
            }
		}

		private void SetDebugingMessage(string strMessage)
		{
			if (CHelpers.IsThisDebugMode())
				System.Console.WriteLine(strMessage);
        }

        /// <summary>
        /// These are raised by F3 in ctrl_KeyDown, and the search itself is left to subscribers.
        /// </summary>
        public event EventHandler<EventArgs>? FindFirstTextPressed;
        public event EventHandler<EventArgs>? FindNextTextPressed;
        public event EventHandler<EventArgs>? FindPreviousTextPressed;

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UAOcrTransmitterCtrl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "UAOcrTransmitterCtrl";
            this.Load += new EventHandler(this.UAOcrTransmitterCtrl_Load);
            this.ResumeLayout(false);

        }
    }
}
