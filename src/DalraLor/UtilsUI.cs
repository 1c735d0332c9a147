using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalraLor
{
    class UtilsUI
    {
        /// <summary>
        /// Each item's Name must hold its index in lst as an integer string, or int.Parse throws.
        /// Moves every selected entry of lst up one place, except a selected block at the top, and
        /// then selects the rows named by the new indexes.
        /// </summary>
        public static void ListViewMoveUp<T>(ListView lv, List<T> lst)
        {
            // Get list of INDEXES to move and list of new selected items
            List<int> indexes = new List<int>();
            List<int> new_sel = new List<int>();
            foreach (ListViewItem lvi in lv.SelectedItems)
            {
                int nIndex = int.Parse(lvi.Name);
                indexes.Add(nIndex);
            }
            // Ascending order keeps a contiguous block in order: with 2 and 3 selected, 2 goes to
            // 1 and then 3 goes to 2. In descending order, 3 would first swap with 2.
            indexes.Sort();

            // Move appropriate items in source list
            int nTop = 0;   // selected entries from index 0 down that cannot move
            foreach (int nIndex in indexes)
            {
                // A selected block that starts at index 0 cannot move up, so it is left in place
                // and stays selected.
                if (nIndex > nTop)
                {
                    T mover = lst[nIndex];
                    lst.RemoveAt(nIndex);	// Remove
                    lst.Insert(nIndex - 1, mover);	// Insert into new spot
                    new_sel.Add(nIndex - 1);
                }
                else { new_sel.Add(nIndex); nTop++; }
            }

            // Reselect items
            lv.SelectedItems.Clear();
            foreach (ListViewItem lvi in lv.Items)
            {
                int nIndex = int.Parse(lvi.Name);
                if (new_sel.Contains(nIndex))
                {
                    lvi.Selected = true;
                }
            }
        }

        public static void ListViewMoveDown<T>(ListView lv, List<T> lst)
        {
            // Get list of INDEXES to move and list of new selected items
            List<int> indexes = new List<int>();
            List<int> new_sel = new List<int>();
            foreach (ListViewItem lvi in lv.SelectedItems)
            {
                int nIndex = int.Parse(lvi.Name);
                indexes.Add(nIndex);
            }
            // Descending order does for a downward move what ascending order does in
            // ListViewMoveUp, so a selected block slides down without reversing.
            indexes.Sort(SortIntDesc);

            // Move appropriate items in source list
            int nBottom = lst.Count - 1;    // a selected block that ends at the last entry stays
            foreach (int nIndex in indexes)
            {
                if (nIndex < nBottom)
                {
                    T mover = lst[nIndex];
                    lst.RemoveAt(nIndex);	// Remove
                    lst.Insert(nIndex + 1, mover);	// Insert into new spot
                    new_sel.Add(nIndex + 1);
                }
                else { new_sel.Add(nIndex); nBottom--; }
            }

            // Reselect items
            lv.SelectedItems.Clear();
            foreach (ListViewItem lvi in lv.Items)
            {
                int nIndex = int.Parse(lvi.Name);
                if (new_sel.Contains(nIndex))
                {
                    lvi.Selected = true;
                }
            }
        }


        /// <summary>
        /// Comparison for List.Sort that gives descending order. The subtraction cannot overflow
        /// for list indexes, which are never negative.
        /// </summary>
        public static int SortIntDesc(int x, int y)
        {
            return y - x;
        }


        /// <summary>
        /// Throws when the list view has no items, because Items[-1] is out of range.
        /// </summary>
        public static void SelectOnlyLastItem(ListView lv)
        {
            lv.SelectedItems.Clear();
            ListViewItem lvi = lv.Items[lv.Items.Count - 1];
            lvi.Selected = true;
            lvi.EnsureVisible();
        }


        /// <summary>
        /// Items are added in Enum.GetValues order, so the combo index equals the array index;
        /// GetEnumComboSelection relies on this. preselect_value must be a boxed T or null,
        /// otherwise the cast throws.
        /// </summary>
        public static void ShowEnumInCombo<T>(ComboBox cbo, object preselect_value) where T : struct, IConvertible
        {
            T[] arr_enum = (T[])Enum.GetValues(typeof(T));
            cbo.Items.Clear();

            int nPreSelectIndex = -1;

            foreach (T id_enum in arr_enum)
            {
                int nIndex = cbo.Items.Add(id_enum.ToString());

                if (preselect_value != null)
                {
                    if (((T)preselect_value).Equals(id_enum))
                    {
                        nPreSelectIndex = nIndex;
                    }
                }
            }

            if (nPreSelectIndex >= 0)
            {
                cbo.SelectedIndex = nPreSelectIndex;
            }
        }


        /// <summary>
        /// With nothing selected, throws with sThrowOnError as the message, or returns default(T)
        /// when it is null. The combo must have been filled by ShowEnumInCombo with the same T.
        /// </summary>
        public static T GetEnumComboSelection<T>(ComboBox cbo, string sThrowOnError)
        {
            if (cbo.SelectedIndex < 0)
            {
                if (sThrowOnError != null)
                {
                    throw new Exception(sThrowOnError);
                }
                else
                {
                    return default(T);
                }
            }

            T[] arr = (T[])Enum.GetValues(typeof(T));
            return arr[cbo.SelectedIndex];
        }




    }
}
