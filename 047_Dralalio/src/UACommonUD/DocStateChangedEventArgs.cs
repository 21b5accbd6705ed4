using System;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Wird benutzt, wenn der DocState eines Dokumentes geändert wurde.
    /// </summary>
    public class DocStateChangedEventArgs : EventArgs
    {
        private DocState _DocState;
        private string _DocUID;
        private string _StrStackUID;

        /// <summary>
        /// Init.
        /// </summary>
        /// <param name="docState"></param>
        /// <param name="docUID"></param>
        /// <param name="strStackUID"></param>
        public DocStateChangedEventArgs(DocState docState, string docUID, string strStackUID)
        {
            // The DocState is stored as given, not cloned. Since DocState is mutable, a handler
            // that sets its fields changes the caller's instance.
            _DocState = docState;
            _DocUID = docUID;
            _StrStackUID = strStackUID;
        }

        /// <summary>
        /// Der neue DocState.
        /// </summary>
        public DocState DocState
        {
            get { return _DocState; }
            // All three properties have setters, so handlers can replace any value after
            // construction.
            set { _DocState = value; }
        }

        /// <summary>
        /// Der dazugehörige DocUID.
        /// </summary>
        public string DocUID
        {
            get { return _DocUID; }
            set { _DocUID = value; }
        }

        /// <summary>
        /// Der dazugehörige StackUID.
        /// </summary>
        public string StackUID
        {
            get { return _StrStackUID; }
            set { _StrStackUID = value; }
        }

    }
}
