using System.Windows.Forms;
using BelroRen;

namespace BelroRen
{
    /// <summary>
    /// Temporarily disable redraw for Control to avoid flickering while updating multiple entries.
    /// </summary>
    internal class ListViewUpdate
        : System.IDisposable
    {
        private ListView lv = null;
        private RestoreListViewSelection rlvs = null; // Temporarily retain list selection

        /// <summary>
        /// A null ListView makes both construction and Dispose do nothing.
        /// </summary>
        public ListViewUpdate(ListView lv)
        {
            if (lv != null)
            {
                this.lv = lv;
                this.lv.BeginUpdate();
                rlvs = new RestoreListViewSelection(this.lv);
            }
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            if (lv != null)
            {
                // Selection is restored before EndUpdate, so reselecting and scrolling are painted
                // once. Clearing lv makes a second Dispose do nothing.
                if (rlvs != null)
                {
                    rlvs.Dispose();
                }

                lv.EndUpdate();
                lv = null;
            }
        }

        #endregion
    }
}
