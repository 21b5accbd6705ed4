/*
 * Event arguments that pair a container action, handed to the base class, with an array of
 * Sys_Konten_VorschlagInfo entries exposed through Liefkonten.
 */
using UAManagement.Fibu;
using Dralalio.Common;


namespace Dralalio.UACommonUD
{
    public class KontoVorschlagChangedEventArgs :  ContainerChangedEventArgs
    {
       
        public Sys_Konten_VorschlagInfo[] Liefkonten 
        { 
            get
            {
                return _Liefkonten;
            }
            set
            {
                _Liefkonten = value;
            }
        }

        private Sys_Konten_VorschlagInfo[] _Liefkonten = null;


        /// <summary>
        /// The array reference is stored as given, not copied, so a null or empty array reaches
        /// handlers unchanged.
        /// </summary>
        public KontoVorschlagChangedEventArgs(CONTAINER_ACTION action, Sys_Konten_VorschlagInfo[] liefkonten) : base(action)
        {
            this._Liefkonten = liefkonten;
        }
    }
}
