/*
 * Carries the result of an archive step to event handlers: an identifier, a user, an ARO value and
 * an integer result, all filled in by the constructor and still changeable afterwards through the
 * public setters.
 */
using System;

namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
	/// <summary>
	/// Summary description for AfterArchiveEventArgs.
	/// </summary>
	public class AfterArchiveEventArgs : System.EventArgs 
	{
		private string _hftID;
		private string _user;
		private string _aro;
		private int nreturn;

		public string HftID
		{
			get { return this._hftID;}
			set { _hftID = value;}
		}
		public string User
		{
			get { return  _user;}
			set { _user = value;}
		}
		public string ARO
		{
			get { return _aro;}
			set { _aro = value;}
		}
		public int Result
		{
			get {return nreturn;}
			set {nreturn = value;}
		}

		/// <summary>
		/// Each argument goes through its property setter, so kuerzel ends up in User and nReturn
		/// in Result.
		/// </summary>
		public AfterArchiveEventArgs(string heftID, string kuerzel, string aro, int nReturn)
		{
			this.HftID = heftID;
			this.User = kuerzel;
			this.ARO = aro;
			this.Result = nReturn;
		}
	}
}
