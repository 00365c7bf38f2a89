/*
 * Shows the wait cursor while in scope and puts back the previous cursor on Dispose.
 */
using System;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public class WaitCursor : IDisposable
    {
        private Cursor _prevCursor = Cursors.Default;

        public WaitCursor()
        {
            _prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _prevCursor;
        }
    }
}
