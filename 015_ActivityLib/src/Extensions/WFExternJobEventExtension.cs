using System;
using common_cs;

namespace ActivityLib.Extensions
{
    /// <summary>
    /// Payload handed from the host to a waiting workflow; all members are plain public fields.
    /// </summary>
    public class ExternJobEventArgs : EventArgs
    {
        public string WF_InstanceId;
        public string BookMarkId;
        public UA_Adressat UAAdressat;
        public byte[] UAK_DATA;
        public string JobName;
        public int MandNr;
        public int Kanzlei;
        public int BetriebNr;
        public string JobDescription;
        public int nModul;
    }

    /// <summary>
    /// Erweiterung, um Informationen vom Host an den Workflow zu übergeben.
    /// </summary>
    public class WFExternJobEventExtension : IExternJobEventExtension
    {
        /// <summary>
        /// Ereignis, das ausgelöst wird, wenn <see cref="SetData"/> aufgerufen wird.
        /// </summary>
        public event EventHandler<ExternJobEventArgs> ExternJobData;

        /// <summary>
        /// Übergibt Informationen an den Workflow.
        /// </summary>
        /// <param name="args">Die zu übergebenden Informationen.</param>
        public void SetData(ExternJobEventArgs args)
        {
            // Without subscribers the data is dropped silently.
            if (ExternJobData != null)
                ExternJobData(this, args);
        }
    }
}
