/*
 * Holds a time of day as text and a day interval, with no checks on either value.
 */
using System;

namespace UAManagement.WorkflowManagment
{
    public class WFGetMyInvoiceAbfrageInterval
    {
        public String TimeOfDay
        {
            get;
            set;
        }
        public Int32 DayInterval
        {
            get;
            set;
        }
    }
}
