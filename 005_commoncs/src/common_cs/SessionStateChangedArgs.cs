/*
 * Event data for a session state change. It carries the new state, whether a license was not
 * found, whether the session was closed, and the session itself. All four are set by the
 * constructor and can be changed through their setters.
 */
using System;

namespace common_cs
{
    public class SessionStateChangedArgs : EventArgs
    {
        private bool _LicNotFound;
        public bool LicNotFound
        {
            get { return _LicNotFound; }
            set { _LicNotFound = value; }
        }

        private SESSION_STATE _SessionState;
        public SESSION_STATE SessionState
        {
            get { return _SessionState; }
            set { _SessionState = value;            }
        }

        private bool _SessionWasClosed;
        public bool SessionWasClosed
        {
            get { return _SessionWasClosed; }
            set { _SessionWasClosed = value; }
        }

        private SessionInfo _Session;
        public SessionInfo Session
        {
            get { return _Session; }
            set { _Session = value; }
        }

        /// <summary>
        /// The constructor does not set this, so it starts as false until a handler sets it.
        /// </summary>
        private bool _Handled;
        public bool Handled
        {
            get { return _Handled; }
            set { _Handled = value; } 
        }

        public SessionStateChangedArgs(SESSION_STATE sessionState, bool licNotFound, bool sessionWasClosed, SessionInfo session)
        {
            _LicNotFound = licNotFound;
            _SessionState = sessionState;
            _SessionWasClosed = sessionWasClosed;
            _Session = session;
        }
    }
}
