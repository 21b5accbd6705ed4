using System;
using System.Runtime.Serialization;

namespace UAWebCaptureService.Models.Wareneingang
{
    /// <summary>
    /// Buchungswörter mit Zusatzinfos
    /// </summary>
    [Serializable]
    [DataContract]
    public class WebBuWkModel
    {
        [DataMember]
        public WebBuWkInfo BuWkData { get; set; }

        [DataMember]
        public WebsplitMarkInfo[] SplitMarks { get; set; }

        [DataMember]
        public bool Selected { get; set; }
    }

    /// <summary>
    /// Ergbnis für die Abfrage einer Vorgangsaufteilung
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResetSplitResult
    {
        /// <summary>
        /// Executing was OK =true, other false
        /// </summary>
        [DataMember]
        bool bResult = default(bool);

        [DataMember]
        string sMessage = default(string);

        [DataMember]
        WebExtWeInfo[] _ExtWeInfo = default(WebExtWeInfo[]);

        /// <summary>
        /// Both the backing fields and these properties carry DataMember, so a
        /// DataContractSerializer writes each value twice, once under the field name and once under
        /// the property name.
        /// </summary>
        [DataMember]
        public bool Result
        {
            get
            {
                return bResult;
            }

            set
            {
                bResult = value;
            }
        }

        [DataMember]
        public string Message
        {
            get
            {
                return sMessage;
            }

            set
            {
                sMessage = value;
            }
        }

        [DataMember]
        public WebExtWeInfo[] ExtWeInfo
        {
            get
            {
                return _ExtWeInfo;
            }

            set
            {
                _ExtWeInfo = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default, so Result is false and Message and ExtWeInfo are null
        /// until they are set.
        /// </summary>
        public ResetSplitResult() : base()
        {
        }

        public ResetSplitResult(bool NewResult, string NewMessage, WebExtWeInfo[] NewExtWeInfo) : base()
        {
            bResult = NewResult;
            sMessage = NewMessage;
            _ExtWeInfo = NewExtWeInfo;
        }
    }

    /// <summary>
    /// Generische Web-Response Klasse
    /// </summary>
    [Serializable]
    [DataContract]
    public class WebBoolResult
    {
        /// <summary>
        /// The class is marked DataContract and both properties carry DataMember, so DataContractSerializer
        /// writes both properties, and Newtonsoft.Json, which honours DataContract as opt-in,
        /// writes them as well.
        /// </summary>
        [DataMember]
        public bool Result { get; set; }

        [DataMember]
        public string ErrorMsg { get; set; }

        /// <summary>
        /// A default instance means success, with an empty message rather than null.
        /// </summary>
        public WebBoolResult() : base() { Result = true; ErrorMsg = string.Empty; }

        /// <summary>
        /// The message is stored as passed, so it may be null.
        /// </summary>
        public WebBoolResult(bool bResult, string sErrorMessage) { Result = bResult; ErrorMsg = sErrorMessage; }

    }
}
