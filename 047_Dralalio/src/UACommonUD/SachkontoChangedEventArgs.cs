/*
 * Pairs a container action, passed on to the base class, with the CSachkonto it concerns. The
 * reference is stored unchecked and can be replaced through the setter.
 */
using Dralalio.Common;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Summary description for SachkontoChangedEventArgs.
	/// </summary>
	public class SachkontoChangedEventArgs : ContainerChangedEventArgs
	{
		#region Members

		private CSachkonto _Sachkonto=null;

		#endregion

		#region Constructor
		public SachkontoChangedEventArgs(CONTAINER_ACTION action, CSachkonto sachkonto) : base(action)
		{
			_Sachkonto = sachkonto;
		}

		#endregion

		#region Properties
		
		public CSachkonto Sachkonto
		{
			get
			{
				return _Sachkonto;
			}
			set
			{
				_Sachkonto = value;
			}
		}
		
		

		#endregion
	}
}
