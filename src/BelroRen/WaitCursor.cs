/*
 * While in use, shows the wait cursor on one control and disables another. The constructor saves
 * their state and changes it, and Dispose puts the saved state back. Either argument may be null.
 */
using System;
using System.Windows.Forms;

namespace BelroRen
{
    /// <summary>
    /// Shows the wait cursor on the form and disables the control for a using block.
    /// </summary>
    internal class WaitCursor
        : IDisposable
    {
        private Control form = null;
        private Control ctrl = null;
        private Cursor prevCursor = null;
        private bool bPrevEnabled = true;

        public WaitCursor(Control form, Control ctrl)
        {
            this.form = form;
            this.ctrl = ctrl;
            if (form != null)
            {
                prevCursor = form.Cursor;
                form.Cursor = Cursors.WaitCursor;
            }
            if (ctrl != null)
            {
                // The earlier state is kept, so a control that was already disabled stays disabled
                // after Dispose.
                bPrevEnabled = ctrl.Enabled;
                ctrl.Enabled = false;
            }
        }

        public void Dispose()
        {
            if (form != null) form.Cursor = prevCursor;
            if (ctrl != null) ctrl.Enabled = bPrevEnabled;
        }
    }
}
