/*
 * Pairs a container action, passed on to the base class, with the CPersonenkonto it concerns. The
 * reference is stored as given and can be replaced by any handler.
 */
using Dralalio.Common;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Summary description for PersonenkontoChangedEventArgs.
    /// </summary>
    public class PersonenkontoChangedEventArgs : ContainerChangedEventArgs
    {
		#region Members

		private CPersonenkonto _Personenkonto=null;

		#endregion

		#region Constructor
		public PersonenkontoChangedEventArgs(CONTAINER_ACTION action, CPersonenkonto personenkonto) : base(action)
		{
			_Personenkonto = personenkonto;
		}

		#endregion

		#region Properties

		public CPersonenkonto Personenkonto
		{
			get
			{
				return _Personenkonto;
			}
			set
			{
				_Personenkonto = value;
			}
		}



		#endregion
	}
}
