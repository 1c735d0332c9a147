using System;
using System.Windows.Forms;


namespace BelroRen
{
    /// <summary>
    /// Uses smart logic to try to keep ListView selected item as close
    /// to the original selection as possible.
    /// This is intended to be used to update ListView contents while
    /// trying to disturb the user's selection as little as possible.
    /// </summary>
    internal class RestoreListViewSelection
        : IDisposable
    {
        private ListView lv = null;
        private string sThisItemName = null;
        private string sPrevItemName = null;
        private string sNextItemName = null;
        private string sTopItemName = null;
        private string sTopNextItemName = null;

        /// <summary>
        /// The snapshot is taken here and applied on Dispose. Items are matched by Name, so items
        /// rebuilt with the same Name are found again after a refresh.
        /// </summary>
        public RestoreListViewSelection(ListView lv)
        {
            SaveSelection(lv);
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Call this when done updating the ListView to restore selection.
        /// This is invoked automatically if using RestoreListView in a
        /// using() {} block.
        /// </summary>
        public void Dispose()
        {
            RestoreSelection();
        }

        #endregion

        /// <summary>
        /// Save the selection (and one item before/after selected item)
        /// </summary>
        /// <param name="lv"></param>
        private void SaveSelection(ListView lv)
        {
            this.lv = lv;
            this.sThisItemName = null;
            this.sPrevItemName = null;
            this.sNextItemName = null;
            try
            {
                // Only the first selected item is remembered. With multi-select, the other
                // selected items are not restored.
                if (lv.SelectedItems.Count > 0)
                {
                    this.sThisItemName = lv.SelectedItems[0].Name;
                    int nIdx = lv.SelectedItems[0].Index;
                    // Neighbours are recorded so that if the selected item is removed, the
                    // selection moves to an adjacent item that remains.
                    if (nIdx > 0)
                    {
                        this.sPrevItemName = lv.Items[nIdx - 1].Name;
                    }
                    if (nIdx < lv.Items.Count - 1)
                    {
                        this.sNextItemName = lv.Items[nIdx + 1].Name;
                    }
                }

                if (lv.TopItem != null)
                {
                    this.sTopItemName = lv.TopItem.Name;
                    int nIdx = lv.TopItem.Index;
                    // The item below the top one is a fallback scroll anchor for when the top item
                    // disappears.
                    if (nIdx < lv.Items.Count-1)
                    {
                        this.sTopNextItemName = lv.Items[nIdx + 1].Name;
                    }
                }
            }
            catch (System.Exception)
            {
                // Do noting - recovery will be limited
            }
        }

        /// <summary>
        /// Attemt to restore / re-select the selection.
        /// </summary>
        private void RestoreSelection()
        {
            bool bSelected = false;
            // Order of tries: the item itself, then the one after it, then the one before it. A
            // removed item hands the selection to its successor first.
            if (!bSelected && this.sThisItemName != null)
            {
                bSelected = FindAndSelectItem(this.sThisItemName);
            }
            if (!bSelected && this.sNextItemName != null)
            {
                bSelected = FindAndSelectItem(this.sNextItemName);
            }
            if (!bSelected && this.sPrevItemName != null)
            {
                bSelected = FindAndSelectItem(this.sPrevItemName);
            }


            // Scroll position is set after selection because EnsureVisible may scroll. Setting
            // TopItem afterwards puts the view back where the user had it.
            bool bTop = false;
            if (!bTop && this.sTopItemName != null)
            {
                bTop = FindAndSetTop(this.sTopItemName);
            }
            if (!bTop && this.sTopNextItemName != null)
            {
                bTop = FindAndSetTop(this.sTopNextItemName);
            }

        }

        /// <summary>
        /// Select the selected item if selected item with given name exists in listview
        /// </summary>
        /// <param name="sName">Name of the ListView item to select</param>
        /// <returns>True if selected item found and selected, false, otherwise.</returns>
        private bool FindAndSelectItem(string sName)
        {
            if (sName != null)
            {
                // Linear search where the first item with the name wins. Setting Selected does not
                // clear other selections itself.
                foreach(ListViewItem lvi in lv.Items)
                {
                    if (lvi.Name.Equals(sName))
                    {
                        lvi.Selected = true;
                        lvi.Focused = true;
                        lvi.EnsureVisible();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Set the top item if selected item with given name exists in listview
        /// </summary>
        /// <param name="sName">Name of the ListView item to be moved to Top, if found</param>
        /// <returns>True if Top item was found and set.</returns>
        private bool FindAndSetTop(string sName)
        {
            if (sName != null)
            {
                foreach (ListViewItem lvi in lv.Items)
                {
                    if (lvi.Name.Equals(sName))
                    {
                        // Setting TopItem throws in LargeIcon, SmallIcon and Tile views. The error
                        // is ignored, but the item still counts as found, so the fallback name is
                        // not tried.
                        try
                        {
                            lv.TopItem = lvi;
                        }
                        catch
                        { }
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
