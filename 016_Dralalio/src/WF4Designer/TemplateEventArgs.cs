using System;
using System.Linq;

namespace WF4Designer
{
    /// <summary>
    /// The Class to pass the Event abourt Wizzard-Template to WorkflowManager
    /// </summary>
    public class TemplateEventArgs : EventArgs
    {
        #region Private-Variables
        /// <summary>
        /// The three fields start as empty strings, but the constructor overwrites them with
        /// whatever it is given, so null can still reach the properties.
        /// </summary>
        private string _Guid = string.Empty;
        private string _Name = string.Empty;
        private string _XAML = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// The GUID to Template
        /// </summary>
        public string Guid { get { return _Guid; } }

        /// <summary>
        /// The Name to Template which the User have created
        /// </summary>
        public string Name { get { return _Name; } }

        /// <summary>
        /// In this Property is the Full XAML-Doc from the ExecutionSequence.
        /// </summary>
        public string XAML { get { return _XAML; } }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new Instance to pass the Data back to  WorkflowManager
        /// </summary>
        /// <param name="sTemplateId"></param>
        /// <param name="sTemplateName"></param>
        /// <param name="sXAML"></param>
        public TemplateEventArgs(string sTemplateId, string sTemplateName, string sXAML)
        {
            // The values are stored as passed, with no check for null, empty or well-formed GUID
            // text.
            _Guid = sTemplateId;
            _Name = sTemplateName;
            _XAML = sXAML;
        }
        #endregion
    }
}
