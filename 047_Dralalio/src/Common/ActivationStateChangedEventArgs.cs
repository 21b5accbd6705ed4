/*
 * Event data that carries one activated flag, set by the constructor and changeable later through
 * Activated.
 */
using System;

namespace Dralalio.Common
{
	public class ActivationStateChangedEventArgs : EventArgs
	{
		private bool _Activated;
		public ActivationStateChangedEventArgs(bool activated)
		{
			_Activated = activated;
		}
		public bool Activated
		{
			set
			{
				_Activated = value;
			}
			get { return _Activated; }
		}
	}
}
