/*
 * Defines an exception that can carry a UniarchModul tag, and whose Message and ToString add a
 * German sentence naming that module, or saying that the module is unknown. ToString also appends
 * the Message of each nested inner exception, one per line.
 */
using System;
using System.Windows.Forms;

namespace common_cs.TORDALIO_Exceptions
{
    public class TORDALIOException : System.Exception
    {
        /// <summary>
        /// NONE stays in place for the constructors without a module argument, so their text
        /// reports an unknown module.
        /// </summary>
        UniarchModul _modul = UniarchModul.NONE;
        public TORDALIOException()
            : base()
		{   
		}

        public TORDALIOException(string sMessage) : base(sMessage)
        {
        }

        public TORDALIOException(string sMessage, UniarchModul modul) : base(sMessage)
        {
            _modul = modul;
        }

        /// <summary>
        /// Unlike ToString, this text leaves out inner exceptions and does not quote the module
        /// name.
        /// </summary>
        public override string Message
        {
            get
            {
                if (_modul == UniarchModul.NONE)
                    return base.Message + Environment.NewLine + "In einem unbekanntem Modul ist ein Fehler aufgetreten.";
                else return base.Message + Environment.NewLine + string.Format("In dem Modul {0} ist ein Fehler aufgetreten.", _modul.ToString());
            }
        }

        /// <summary>
        /// Gibt den Wert des folgenden TORDALIO-Exeptions zurück
        /// </summary>
        public override string ToString()
        {
            string sInhalt = string.Empty;

            if (_modul == UniarchModul.NONE)
                sInhalt = base.Message + Environment.NewLine + "In einem unbekanntem Modul ist ein Fehler aufgetreten.";
            else sInhalt = base.Message + Environment.NewLine + string.Format("In dem Modul '{0}' ist ein Fehler aufgetreten.", _modul.ToString());

            /// Sollte es unter dieser Exception noch innere Nester geben
            /// werden diese hier noch aufgelistet um eine vollständige 
            /// Fehlerbeschreibung zu bekommen.
            if (this.InnerException != null)
            {
                // The loop moves to the inner exception before reading it, so the outer text is
                // not repeated: for A wrapping B wrapping C, it appends B's message and then C's.
                // An inner TORDALIOException adds its own module line, because Message is virtual.
                Exception ex = this;

                do
                {
                    ex = ex.InnerException;
                    sInhalt += Environment.NewLine + ex.Message;
                } while (ex.InnerException != null);
                
            }

            return sInhalt;
        }
    }
}
