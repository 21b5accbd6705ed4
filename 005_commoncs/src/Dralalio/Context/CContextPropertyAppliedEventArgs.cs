using System;

namespace Dralalio.Context
{
    /// <summary>
    /// Event Argumente für CContext OnContextPropertyApplied
    /// </summary>
    public class CContextPropertyAppliedEventArgs : EventArgs
    {
        /// <summary>
        /// Bezeichnung der geänderten Eigenschaft
        /// </summary>
        public string PrpertyName
        {
            set => _sPrpertyName = value;
            get => _sPrpertyName;
        }
        /// <summary>
        /// Starts empty, but the constructor stores the passed value unchanged, so a null name can
        /// reach subscribers.
        /// </summary>
        private string _sPrpertyName = "";

        /// <summary>
        /// Ctor, füllt die Eigenschaften mit den übergebenen Werten
        /// </summary>
        /// <param name="sPrpertyName"></param>
        public CContextPropertyAppliedEventArgs(string sPrpertyName)
        {
            _sPrpertyName = sPrpertyName;
        }
    }
}
