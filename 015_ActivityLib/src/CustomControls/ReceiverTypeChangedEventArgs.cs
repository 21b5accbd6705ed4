namespace ActivityLib.CustomControls
{
    using System;

    /// <summary>
    /// Parameter für Event ReceiverTypeChanged
    /// </summary>
    public class ReceiverTypeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets Auswahl des empfängers.
        /// </summary>
        public UAManagement.Helpers.ReceiverType ReceiverTyp
        {
            // Type that was newly chosen when the event was raised.
            get { return _receiverTyp; }    
        }

        /// <summary>
        /// _receiverTyp
        /// </summary>
        private UAManagement.Helpers.ReceiverType _receiverTyp =  UAManagement.Helpers.ReceiverType.UserList;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiverTypeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="receiverTyp">Auswahl des empfängers.</param>
        public ReceiverTypeChangedEventArgs(UAManagement.Helpers.ReceiverType receiverTyp)
        {
            _receiverTyp = receiverTyp;
        }
    }
}
