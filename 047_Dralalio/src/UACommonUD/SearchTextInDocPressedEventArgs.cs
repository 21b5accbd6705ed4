/*
 * Carries a search text and the requested search step to handlers of a search request in a
 * document. Both values can be changed by handlers.
 */
using System;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Zum Starten der Textsuche im Dokument
	/// </summary>
	public class SearchTextInDocPressedEventArgs : EventArgs
	{
        #region Action enum

	    /// <summary>
	    /// FIRST is fixed at 0 and the rest follow in order (NEXT 1 up to BEGIN 4), so
	    /// default(Action) is FIRST, and reordering the members changes their numbers.
	    /// </summary>
	    public enum Action
	    {
            FIRST = 0,
		    NEXT,
		    PREVIOUS,
		    CANCEL,
            BEGIN
        }
        #endregion
        #region Members
        Action _Action;
		string _SearchText;
		#endregion
		#region Initialisierungen

		public SearchTextInDocPressedEventArgs(string searchText, Action action)
		{
			_SearchText = searchText;
			_Action = action;
		}

		#endregion

		#region Properties
		public Action CurAction
		{
			get
			{
				return _Action;
			}
			set
			{
				_Action = value;
			}
		}

		public string SearchText
		{
			get
			{
				return _SearchText;
			}
			set
			{
				_SearchText = value;
			}
		}
		#endregion
	}
}
