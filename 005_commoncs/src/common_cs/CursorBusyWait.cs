using System;

namespace common_cs
{
    public class CursorBusyWait : IDisposable
    {
        #region -------- members -----------------------------------

        // parent control, whose cursor we're going to restore
        private System.Windows.Forms.Control _Control;
        // cursor that was in use before
        private System.Windows.Forms.Cursor _OldCursor;

        #endregion // members

        #region -------- static methods ----------------------------

        /// <summary>
        /// Saves the cursor of the given control and restores it
        /// when you call Dispose
        /// </summary>
        /// <param name="control"> control, whose cursor to restore</param>
        /// <returns> object that can be disposed with using()</returns>
        public static CursorBusyWait Show(System.Windows.Forms.Control control)
        {
            return new CursorBusyWait(control);
        }

        #endregion // static methods

        #region -------- constructor -------------------------------

        /// <summary>
        /// Constructor. Don't use this directly, use CursorBusyWait.Show()
        /// instead. Saves the control's current cursor
        /// </summary>
        /// <param name="control"> the control, whose cursor to restore </param>
        public CursorBusyWait(System.Windows.Forms.Control control)
        {
            //save existing cursor
            _OldCursor = control.Cursor;			// save cursor

            _Control = control;
            _Control.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        #endregion //



        #region -------- IDisposable members -----------------------

        /// <summary>
        /// Restores the original cursor of the control.
        /// Don't use this directly, use CursorBusyWait.Show()
        /// instead.
        /// </summary>
        public void Dispose()
        {
            _Control.Cursor = _OldCursor;
        }

        #endregion //
    }
}
