namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
	/// <summary>
	/// Enthält die Informationen, wie der Viewer gestartet wurde
	/// </summary>
	public struct DocViewerStartParam
	{
		/// <summary>
		/// Being a struct, each field starts at the zero value of DocViewerWindowStatus until set,
		/// including in default(DocViewerStartParam).
		/// </summary>
		private DocViewerWindowStatus _AnnoWindow;
		private DocViewerWindowStatus _DocViewWindow;
		private DocViewerWindowStatus _CompoundWindow;
		private DocViewerWindowStatus _CaptureWindow;

		/// <summary>
		/// Status des Anno Window
		/// Wurde das Window beim vorherigen Verlassen / Beenden geschlossen?
		/// </summary>
		public DocViewerWindowStatus AnnoWindow
		{
			get { return _AnnoWindow; }
			// Assignments change only this copy; setting a property on an instance obtained from
			// another property or method leaves the original unchanged, so callers must store the
			// modified struct back.
			set { _AnnoWindow = value; }
		}

		/// <summary>
		/// Status des DocView Window
		/// Wurde das Window beim vorherigen Verlassen / Beenden geschlossen?
		/// </summary>
		public DocViewerWindowStatus DocViewWindow
		{
			get { return _DocViewWindow; }
			set { _DocViewWindow = value; }
		}

		/// <summary>
		/// Status des Compound Window
		/// Wurde das Window beim vorherigen Verlassen / Beenden geschlossen?
		/// </summary>
		public DocViewerWindowStatus CompoundWindow
		{
			get { return _CompoundWindow; }
			set { _CompoundWindow = value; }
		}

		/// <summary>
		/// Status des Capture Window
		/// Wurde das Window beim vorherigen Verlassen / Beenden geschlossen?
		/// </summary>
		public DocViewerWindowStatus CaptureWindow
		{
			get { return _CaptureWindow; }
			set { _CaptureWindow = value; }
		}
	}
}
