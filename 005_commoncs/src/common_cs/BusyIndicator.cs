using System.Windows.Forms;
using System.ComponentModel;
using System;
using UAManagement;

namespace common_cs
{
	/// <summary>
	/// Klasse welche statische Methoden bereitstellt, um die gleiche Art und Weise zu erhalten, die BusyIndicator anzuzeigen.
	/// </summary>
	public class BusyIndicator
	{
		/// <summary>
		/// Mit der Showmethode von CursorBusyWait, um einen CursorBusyWait erleichtert anzuzeigen.
		/// </summary>
		/// <param name="control">Parent Control.</param>
		/// <returns>Geöffnete Busyanzeige.</returns>
		public static CursorBusyWait ShowCursorWait (Control control)
		{
			return CursorBusyWait.Show (control);
		}

		/// <summary>
		/// Mit der Showmethode von DlgBusyAction, um einen Busydialog erleichtert anzuzeigen.
		/// </summary>
		/// <param name="alongAction">Action welche während der Busyanzeige ausgeführt wird.</param>
		/// <param name="sActionText">Anzuzeigender Text.</param>
		public static void ShowDlgFuzzyWait(System.Action alongAction, string sActionText)
		{
			// Runs the action while a busy dialog is shown and returns only when the dialog's wait
			// ends.
			DlgBusyAction.ShowAndWaitWhileActionRunning(alongAction, sActionText);
		}


		/// <summary>
		/// Mit der StaticHelpermethod, um einen Busydialog erleichtert anzuzeigen.
		/// Sinnvoll zu verwenden, wenn eine bestimmte Aktion ausgeführt werden soll, und sobald diese
		/// durchgeführt worden ist, der Dlg geschlossen wird.
		/// </summary>
		/// <param name="backgroundWorkerDoWork">Doworkhandler der Aktion im Hintergrund.</param>
		/// <param name="nWidth">Alternative Breite des Dialoges welcher angezeigt werden soll.</param>
		public static void ShowDlgFuzzyWait(DoWorkEventHandler backgroundWorkerDoWork, int nWidth = -1)
		{
			// A width of -1 is passed on unchanged and stands for the dialog's default width.
			DlgBusyAction.ShowAndWaitWhileActionRunning(backgroundWorkerDoWork, nWidth);
		}


		/// <summary>
		/// Cancelable progress dialog mit Angaben eines DoWorkEventHandler
		/// </summary>
		public static void ShowDlgProgressCancelable( DoWorkEventHandler backgroundWorkerDoWork, int nMin, int nMax, int nStep, int nWidth = -1, DlgProgressCancelable.ProgressChangedEventHandlerExt progressChangeHandler = null)
		{ 
		    // nMin, nMax and nStep set the progress range and increment; progressChangeHandler may
		    // be null.
		    DlgProgressCancelable.StartDialog(backgroundWorkerDoWork, nMin, nMax, nStep, nWidth, progressChangeHandler);
		}
		/// <summary>
		/// Returns a context that the caller keeps for the thread-based progress dialog.
		/// </summary>
		public static ProgressContex ShowDlgProgressCancelableThread(Control parent) 
		{
			return DlgProgressCancelableThread.ShowAsyncWhileNotCancelled(parent);
		}

		/// <summary>
		/// Methode, um einen DlgFuzzyWait erleichtert anzuzeigen, der abgebrochen werden kann.
		/// </summary>
		/// <param name="sActionText">Anzuzeigender Text.</param>
		public static FWCancelToken ShowDlgFuzzyWhileNotCancelled(string sActionText)
		{
			// Returns at once with a token instead of blocking; the caller uses the token to end
			// the wait dialog.
			return DlgFuzzyWait.ShowAsyncWhileNotCancelled(sActionText);
		}
	}
}
