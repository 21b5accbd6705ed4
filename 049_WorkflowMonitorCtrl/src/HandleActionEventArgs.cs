/*
 * Carries one action choice, Reload or None, as event data; the constructor sets it once and the
 * ActionType property only reads it.
 */
using System;

namespace WorkflowMonitorCtrl
{
    public class HandleActionEventArgs : EventArgs
    {
        public enum ActionTypes
        {
            Reload,
            None
        }

        public HandleActionEventArgs.ActionTypes ActionType { get { return _actionType; } }

        /// <summary>
        /// The None default never survives, because the only constructor overwrites it with the
        /// value it is given.
        /// </summary>
        private HandleActionEventArgs.ActionTypes _actionType = HandleActionEventArgs.ActionTypes.None;

        public HandleActionEventArgs(HandleActionEventArgs.ActionTypes actionType)
        {
             _actionType = actionType;
        }
    }
}
