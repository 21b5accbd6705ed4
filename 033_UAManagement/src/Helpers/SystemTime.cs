/*
 * Reads and sets the Windows local clock through the kernel32 GetLocalTime and SetLocalTime calls.
 * It converts between DateTime and a sequential struct whose eight ushort fields follow the Win32
 * SYSTEMTIME layout.
 */
using System;
using System.Runtime.InteropServices;

namespace UAManagement.Helpers
{
    public class SystemTime
    {
        /// <summary>
        /// The field order must stay as it is, because the native calls read and write the fields
        /// by position, not by name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTIME
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Millisecond;
        };

        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern bool SetLocalTime(ref SYSTIME neueZeit);

        [DllImport("kernel32.dll")]
        private static extern void GetLocalTime(ref SYSTIME lpSystemTime);

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SystemTime()
        {
        }

        /// <summary>
        /// Setzt die Lokale Zeit des Systems
        /// </summary>
        /// <param name="NeueZeit">Zu setzende Zeit</param>
        /// <returns>Rückmeldung, ob Zeit erfolgreich gesetzt wurde</returns>
        public bool SetLocal(DateTime NeueZeit)
        {
            SYSTIME oZeit = new SYSTIME();

            oZeit.Year = (ushort)NeueZeit.Year;
            oZeit.Month = (ushort)NeueZeit.Month;
            // DayOfWeek casts Sunday to 0 through Saturday to 6, which is the numbering SYSTEMTIME
            // uses.
            oZeit.DayOfWeek = (ushort)NeueZeit.DayOfWeek;
            oZeit.Day = (ushort)NeueZeit.Day;
            oZeit.Hour = (ushort)NeueZeit.Hour;
            oZeit.Minute = (ushort)NeueZeit.Minute;
            oZeit.Second = (ushort)NeueZeit.Second;
            oZeit.Millisecond = (ushort)NeueZeit.Millisecond;

            // Returns the native result, false when the system rejects the change; SetLastError is
            // on, so the error code is available from Marshal.GetLastWin32Error.
            return SetLocalTime(ref oZeit);
        }

        /// <summary>
        /// Ermittelt die aktuelle Lokale Zeit des Systems
        /// </summary>
        /// <returns></returns>
        public DateTime GetLocal()
        {
            SYSTIME oZeit = new SYSTIME();

            SystemTime.GetLocalTime(ref oZeit);

            // DayOfWeek is not passed because DateTime derives it; the result has
            // DateTimeKind.Unspecified.
            DateTime dtZeit = new DateTime(oZeit.Year, oZeit.Month, oZeit.Day, oZeit.Hour, oZeit.Minute, oZeit.Second, oZeit.Millisecond);

            return dtZeit;
        }
    }
}
