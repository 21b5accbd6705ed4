/*
 * Two static helpers for workflow storage. GetWorkflowContainer turns a job status and the
 * completed-workflow text into a container name from WorkflowStorageOption.
 * CreateStackWorkflowStorageOption creates a stack record through Stapel.Create, copies it into a
 * CStack and registers that with the given CStackManager.
 */
using System;
using System.Data.Odbc;
using UAManagement.Jobs;
using Dralalio.UACommonUD;
using Dralalio.UACommon;
using UAManagement.Capture;

namespace common_cs.Workflow
{
    public class WorkflowStorageContainer
    {
        public static string GetWorkflowContainer(JobStatus status, string sWFCOMPLETEDSTATUS, WorkflowStorageOption wfStorageOption, bool bContainsXRechnung, bool bXRechnungInSeperateStack)
        {
            string container = "";

            // Branch order matters. An Interupted job always ends in the interrupted container. An
            // approved job with Error falls through to the error container. A rejected job with
            // Error still goes to the rejected container.
            if (sWFCOMPLETEDSTATUS == "Genehmigt" &&
                status != JobStatus.Interupted &&
                status != JobStatus.Error
                )
            {
                // Each branch takes the XRechnung variant only when the document contains one and
                // separate stacks are enabled; otherwise it takes the plain name.
                if (bContainsXRechnung && bXRechnungInSeperateStack)
                    container = wfStorageOption.XRApprovedContainerName;
                else
                    container = wfStorageOption.ApprovedContainerName;
            }
            else if (sWFCOMPLETEDSTATUS == "Abgelehnt" && status != JobStatus.Interupted)
            {
                if (bContainsXRechnung && bXRechnungInSeperateStack)
                    container = wfStorageOption.XRRejectedContainerName;
                else
                    container = wfStorageOption.RejectedContainerName;
            }
            else if (status == JobStatus.Interupted)
            {
                if (bContainsXRechnung && bXRechnungInSeperateStack)
                    container = wfStorageOption.XRInteruptedContainerName;
                else
                    container = wfStorageOption.InteruptedContainerName;
            }
            else if (status == JobStatus.Error)
            {
                if (bContainsXRechnung && bXRechnungInSeperateStack)
                {
                    container = wfStorageOption.XRErrorContainerName;
                }
                else
                    container = string.IsNullOrWhiteSpace(wfStorageOption.ErrorContainerName) ? "Fehlerhaft" : wfStorageOption.ErrorContainerName;
            }

            // When no branch matches, e.g. status neither Interupted nor Error and text other than
            // exactly "Genehmigt" or "Abgelehnt", an empty string is returned.
            return container;
        }

        /// <summary>
        /// Erzeugt oder Sucht die Scanstapel nach dem in storageOption hinterlegten Namen. 
        /// Wird nach einem Name kein Scanstapel gefunden, so wird ein neuer angelegt. 
        /// </summary>
        public static CStack CreateStackWorkflowStorageOption(WorkflowStorageOption storageOption,
            string sStackName,
            string sKuerzel,
            int nModul,
            int nMandNr,
            int nKanzlei,
            int nBetriebNr,
            CStackManager stackManager,
            OdbcConnection con,
            Stapel.StackTypes stackType = Stapel.StackTypes.STANDARD)
        {
            // Each call uses a new GUID in uppercase "N" form, 32 hex digits without hyphens; the
            // stack name is passed twice, and the period is month and year joined without padding.
            StapelInfo sti = Stapel.Create(Guid.NewGuid().ToString("N").ToUpper(), sKuerzel, sStackName, sStackName,
                nModul, 200000, nMandNr, stackType,
                DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(), nKanzlei, nBetriebNr, string.Empty, string.Empty, -1, con);

            // A null result or a set Error returns null before anything is added to the manager.
            if (sti != null)
            {
                if (sti.Error != null)
                    return null;
            }
            else
                return null;
            CStackData stackdata = new CStackData();
            stackdata.ART = sti.ART;
            stackdata.BESCHREIBUNG = sti.BESCHREIBUNG;
            stackdata.BETRIEBNR = sti.BETRIEBNR;
            stackdata.BUPERIODE = sti.BUPERIODE;
            stackdata.ERSTELLER = sti.ERSTELLER;
            stackdata.ERSTELLT = sti.ERSTELLT;
            stackdata.ID = sti.ID;
            stackdata.KANZLEI = sti.KANZLEI;
            stackdata.LO_ID = sti.LO_ID;
            stackdata.MANDNR = sti.MANDNR;
            stackdata.MODUL = sti.MODUL;
            stackdata.NAME = sti.NAME;
            // The manager is set as parent before the stack is added to it.
            stackdata.PARENT = stackManager;
            stackdata.POS = sti.POS;
            stackdata.USER_ID = sti.USER_ID;

            CStack stack = new CStack(stackdata);
            // Weil es den ERP_CONTAINER noch nicht gibt, wird dieser angelegt .
            stackManager.Add(stack, false);


            return stack;
        }
    }
}
