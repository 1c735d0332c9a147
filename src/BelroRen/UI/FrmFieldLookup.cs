/*
 * Shows a dialog for picking a loan field ID from the session's field descriptors, with keyword
 * filtering and sorting by column. On load, standard and virtual descriptors come from a static
 * cache shared across dialogs, custom descriptors are read fresh, and both are merged into
 * lstAllFields. Typing in the filter box restarts a timer whose tick runs FilterAndShow, which
 * rebuilds lstFilteredFields and hands it to DoSorting to order and size the virtual list view.
 * The list view then requests each row by index into lstFilteredFields, so selection indices map
 * straight into that list. OK stores the chosen ID in SELECTED_FIELD_ID and closes with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.BusinessObjects.Loans;

namespace BelroRen.UI
{
    public partial class FrmFieldLookup : Form
    {
        /// <summary>
        /// Leaves SESSION and LOAN null; the other constructors supply the session that Load reads
        /// descriptors from.
        /// </summary>
        public FrmFieldLookup()
        {
            InitializeComponent();
        }

        #region -- Members ------------------------------
        /// <summary>
        /// Source of the field descriptors, and the reference Load compares against the static
        /// cache's session.
        /// </summary>
        private Session SESSION = null;
        /// <summary>
        /// Optional loan; while it is null the value label and box are never shown.
        /// </summary>
        private Loan LOAN = null;
        /// <summary>
        /// Field to preselect on load and, after OK, the chosen field ID for the caller to read.
        /// </summary>
        public string SELECTED_FIELD_ID = null;

        /// <summary>
        /// Initial filter text, copied into txtFilter during Load.
        /// </summary>
        public string sFilter = "";
        /// <summary>
        /// When false, CheckToAddMultiInstance drops every descriptor whose MultiInstance is set.
        /// </summary>
        public bool bIncludeMultiInstance = false;

        /// <summary>
        /// Stays true until Load has seeded txtFilter, so that assignment does not start the filter
        /// timer.
        /// </summary>
        private bool bInitializingSkipEvents = true;
        /// <summary>
        /// Header column of the current sort; -1 selects the default type-then-ID order in
        /// DoSorting.
        /// </summary>
        private int sort_column = -1;
        private bool sort_asc = true;

        /// <summary>
        /// One display row built from a FieldDescriptor, holding each column as text so filtering
        /// and sorting work on strings.
        /// </summary>
        private class RecField
        {
            /// <summary>
            /// Rank used only by the default sort: 0 standard, 1 virtual, 2 custom, an order that
            /// differs from the alphabetical order of sType.
            /// </summary>
            private int FieldTypeIndex = 0;
            public string sType = "";
            public string sFieldID = "";
            public string sFormat = "";
            public string sFieldDescr = "";
            public string sMulti = "";

            public RecField(FieldDescriptor fd)
            {
                sType = "Standard";
                FieldTypeIndex = 0;
                // The virtual check comes first, so a descriptor flagged both virtual and custom
                // is listed as virtual.
                if (fd.IsVirtualField)
                {
                    sType = "Virtual";
                    FieldTypeIndex = 1;
                }
                else if (fd.IsCustomField)
                {
                    sType = "Custom";
                    FieldTypeIndex = 2;
                }

                sFieldID = fd.FieldID;
                sFormat = fd.Format.ToString();
                if (sFormat == "304") sFormat = "DATETIME";
                sFieldDescr = fd.Description;
                // Single-instance fields keep an empty sMulti, so they come first in an ascending
                // Multi sort.
                if (fd.MultiInstance)
                {
                    sMulti = MultiInstanceStr(fd);
                }
            }

            /// <summary>
            /// Returns a short code for the instance specifier; a value outside the cases gives
            /// "UNKNOWN", and an exception while reading it gives "ERROR" rather than failing the
            /// row.
            /// </summary>
            private static string MultiInstanceStr(FieldDescriptor fd)
            {
                if (!fd.MultiInstance) return "";
                try
                {
                    switch (fd.InstanceSpecifierType)
                    {
                        case MultiInstanceSpecifierType.None: return "none";
                        case MultiInstanceSpecifierType.Index: return "index";
                        case MultiInstanceSpecifierType.Role: return "role";
                        case MultiInstanceSpecifierType.MilestoneName: return "ms";
                        case MultiInstanceSpecifierType.DocumentID: return "doc";
                        case MultiInstanceSpecifierType.UnderwritingConditionID: return "uwcond";
                        case MultiInstanceSpecifierType.PrePurchaseConditionID: return "pccond";
                        case MultiInstanceSpecifierType.MilestoneTask: return "mstask";
                        default: return "UNKNOWN";
                    }
                }
                catch (Exception) { return "ERROR"; }
            }

            /// <summary>
            /// Default order: by type rank, then by field ID. A null on either side compares as
            /// equal.
            /// </summary>
            public static int SortByFieldTypeThenFieldID(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else if (x.FieldTypeIndex == y.FieldTypeIndex)
                {
                    return SortByFieldID(x, y);
                }
                else
                {
                    return (x.FieldTypeIndex.CompareTo(y.FieldTypeIndex));
                }
            }

            /// <summary>
            /// Every other comparer falls back to this one on ties, so rows with equal column text
            /// stay in field ID order.
            /// </summary>
            public static int SortByFieldID(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else return (Sorting.SortByNumberThenLetters(x.sFieldID, y.sFieldID));
            }

            /// <summary>
            /// Descending by swapping the arguments; unlike the other descending comparers this
            /// reverses the whole order.
            /// </summary>
            public static int SortByFieldID_Desc(RecField x, RecField y)
            {
                return SortByFieldID(y, x);
            }

            /// <summary>
            /// Compares the type text with culture-sensitive CompareTo, so ascending order is
            /// Custom, Standard, Virtual, not the rank order of the default sort. Ties go by
            /// ascending field ID.
            /// </summary>
            public static int SortByFieldType(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else
                {
                    int nSortComp = x.sType.CompareTo(y.sType);
                    if (nSortComp == 0)
                    {
                        return SortByFieldID(x, y);
                    }
                    else
                    {
                        return nSortComp;
                    }
                }
            }

            /// <summary>
            /// Only the type comparison is negated; ties still use ascending field ID, so two
            /// Custom rows keep the same ID order in both directions.
            /// </summary>
            public static int SortByFieldType_Desc(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else
                {
                    int nSortComp = x.sType.CompareTo(y.sType);
                    if (nSortComp == 0)
                    {
                        return SortByFieldID(x, y);
                    }
                    else
                    {
                        return -nSortComp;
                    }
                }
            }

            /// <summary>
            /// Orders by the format text rather than by the underlying enum value; ties go by field
            /// ID.
            /// </summary>
            public static int SortByFormat(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else
                {
                    int nSortComp = x.sFormat.CompareTo(y.sFormat);
                    if (nSortComp == 0)
                    {
                        return SortByFieldID(x, y);
                    }
                    else
                    {
                        return nSortComp;
                    }
                }
            }

            /// <summary>
            /// Same tie rule as the other descending comparers: the column is reversed, the field
            /// ID order is not.
            /// </summary>
            public static int SortByFormat_Desc(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else
                {
                    int nSortComp = x.sFormat.CompareTo(y.sFormat);
                    if (nSortComp == 0)
                    {
                        return SortByFieldID(x, y);
                    }
                    else
                    {
                        return -nSortComp;
                    }
                }
            }

            /// <summary>
            /// Culture-sensitive comparison of descriptions; equal descriptions fall back to field
            /// ID.
            /// </summary>
            public static int SortByDescr(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else
                {
                    int nSortComp = x.sFieldDescr.CompareTo(y.sFieldDescr);
                    if (nSortComp == 0)
                    {
                        return SortByFieldID(x, y);
                    }
                    else
                    {
                        return nSortComp;
                    }
                }
            }

            public static int SortByDescr_Desc(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else
                {
                    int nSortComp = x.sFieldDescr.CompareTo(y.sFieldDescr);
                    if (nSortComp == 0)
                    {
                        return SortByFieldID(x, y);
                    }
                    else
                    {
                        return -nSortComp;
                    }
                }
            }

            /// <summary>
            /// Orders by the instance code text, with empty codes (single-instance fields) first.
            /// </summary>
            public static int SortByMulti(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else
                {
                    int nSortComp = x.sMulti.CompareTo(y.sMulti);
                    if (nSortComp == 0)
                    {
                        return SortByFieldID(x, y);
                    }
                    else
                    {
                        return nSortComp;
                    }
                }
            }

            public static int SortByMulti_Desc(RecField x, RecField y)
            {
                if (x == null || y == null) return 0;
                else
                {
                    int nSortComp = x.sMulti.CompareTo(y.sMulti);
                    if (nSortComp == 0)
                    {
                        return SortByFieldID(x, y);
                    }
                    else
                    {
                        return -nSortComp;
                    }
                }
            }
        }

        /// <summary>
        /// Static, so the standard and virtual list is built once and shared by every instance of
        /// this dialog. It is built again when a dialog uses another session or include-multi-instance
        /// flag than the ones it was built with. Custom fields are rebuilt on every load.
        /// </summary>
        private static List<RecField> lstStandardAndVirtual = null;
        /// <summary>
        /// Session the cache was built from, compared by reference in Load.
        /// </summary>
        private static Session sessionStandardAndVirtual = null;
        /// <summary>
        /// Multi-instance flag the cache was built with; a dialog with another flag rebuilds the
        /// cache.
        /// </summary>
        private static bool bStandardAndVirtualMultiInstance = false;
        /// <summary>
        /// Merged standard, virtual and custom rows for this dialog, rebuilt in Load and read by
        /// FilterAndShow.
        /// </summary>
        private List<RecField> lstAllFields = new List<RecField>();
        /// <summary>
        /// Rows currently shown; virtual item indices are positions in this list, so it must be
        /// reordered before the list view is told its size.
        /// </summary>
        private List<RecField> lstFilteredFields = new List<RecField>();
        #endregion // Members

        #region -- Constructors ------------------------------

        /// <summary>
        /// No loan is given, so the value preview stays hidden.
        /// </summary>
        public FrmFieldLookup(Session session, string sFieldID)
        {
            LOAN = null;
            SESSION = session;
            SELECTED_FIELD_ID = sFieldID;

            InitializeComponent();
        }

        /// <summary>
        /// The session comes from the loan, so loan must not be null.
        /// </summary>
        public FrmFieldLookup(Loan loan, string sFieldID)
        {
            LOAN = loan;
            SESSION = loan.Session;
            SELECTED_FIELD_ID = sFieldID;

            InitializeComponent();
        }

        /// <summary>
        /// Also seeds the filter text and the multi-instance choice, which must be set before Load
        /// runs.
        /// </summary>
        public FrmFieldLookup(Session session, Loan loan, string sFieldID, string sFilter, bool bIncludeMultiInstance)
        {
            SESSION = session;
            LOAN = loan;
            SELECTED_FIELD_ID = sFieldID;
            this.sFilter = sFilter;
            this.bIncludeMultiInstance = bIncludeMultiInstance;

            InitializeComponent();
        }

        #endregion // Constructors

        #region -- Control Events ------------------------------

        /// <summary>
        /// Builds the row lists, seeds the filter, shows the rows and preselects SELECTED_FIELD_ID.
        /// </summary>
        private void FrmFieldLookup_Load(object sender, EventArgs e)
        {
            try
            {
                // Refreshes the descriptors before they are read, so the lists reflect current
                // field definitions.
                SESSION.Loans.FieldDescriptors.Refresh();

                // The cache is filled again when the session or the multi-instance flag differs
                // from the ones it was filled with.
                if (lstStandardAndVirtual == null || sessionStandardAndVirtual != SESSION
                    || bStandardAndVirtualMultiInstance != bIncludeMultiInstance)
                {
                    lstStandardAndVirtual = new List<RecField>();
                    foreach (FieldDescriptor fdStandard in SESSION.Loans.FieldDescriptors.StandardFields)
                    {
                        if ( CheckToAddMultiInstance(fdStandard) )
                        {
                            RecField recField = new RecField(fdStandard);
                            lstStandardAndVirtual.Add(recField);
                        }
                    }
                    foreach (FieldDescriptor fdVirtual in SESSION.Loans.FieldDescriptors.VirtualFields)
                    {
                        if ( CheckToAddMultiInstance(fdVirtual) )
                        {
                            RecField recField = new RecField(fdVirtual);
                            lstStandardAndVirtual.Add(recField);
                        }
                    }
                    // Sorted by ID here; the merged list is sorted again below in the default
                    // order anyway.
                    lstStandardAndVirtual.Sort(RecField.SortByFieldID);
                    sessionStandardAndVirtual = SESSION;
                    bStandardAndVirtualMultiInstance = bIncludeMultiInstance;
                }

                // Custom fields are read on every load and never cached.
                List<RecField> lstCustom = new List<RecField>();
                foreach (FieldDescriptor fdCustom in SESSION.Loans.FieldDescriptors.CustomFields)
                {
                    if ( CheckToAddMultiInstance(fdCustom) )
                    {
                        RecField recField = new RecField(fdCustom);
                        lstCustom.Add(recField);
                    }
                }

                lstAllFields = new List<RecField>();
                lstAllFields.AddRange(lstStandardAndVirtual);
                lstAllFields.AddRange(lstCustom);
                // Groups rows as standard, then virtual, then custom, each by field ID.
                lstAllFields.Sort(RecField.SortByFieldTypeThenFieldID);

                // Suppresses TextChanged while the initial filter is written, so the timer is not
                // started here.
                bInitializingSkipEvents = true;
                txtFilter.Text = sFilter;
                // Puts the caret after the seeded text so typing appends to it.
                txtFilter.Select(txtFilter.Text.Length, 0);
                bInitializingSkipEvents = false;

                // Runs directly instead of through the timer, so the list is filled before the
                // preselection below.
                FilterAndShow();

                // Matches ignoring case against filtered rows only; if the filter hides the field,
                // nothing is selected. Items are looked up by a key equal to the row index, the
                // Name given to each item in lvFields_RetrieveVirtualItem.
                if (!string.IsNullOrEmpty(SELECTED_FIELD_ID))
                {
                    for (int i = 0; i < lstFilteredFields.Count; i++)
                    {
                        RecField recField = lstFilteredFields[i];
                        if (recField.sFieldID.Equals(SELECTED_FIELD_ID, StringComparison.OrdinalIgnoreCase))
                        {
                            ListViewItem lvi = lvFields.Items[i.ToString()];
                            lvi.Selected = true;
                            lvi.EnsureVisible();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading only shows a message; the dialog stays open with
                // whatever was filled.
                Utils.MsgBox_ErrorOK("Error: " + ex.Message);
            }
        }

        private void FrmFieldLookup_Resize(object sender, EventArgs e)
        {
            ResizeListViewColumns();
        }

        /// <summary>
        /// The type, format and multi columns keep their widths; the rest is split one third to
        /// Field ID and two thirds to Description. Example: client width 900 minus 85, 120 and 65
        /// leaves 630, so Field ID gets 210 and Description 420.
        /// </summary>
        private void ResizeListViewColumns()
        {
            lvFields.BeginUpdate();

            int width = lvFields.ClientSize.Width - colType.Width - colFormat.Width - colMulti.Width;
            colFieldID.Width = width / 3;
            colDescr.Width = width - colFieldID.Width;

            lvFields.EndUpdate();
        }

        /// <summary>
        /// Admits every descriptor when multi-instance fields are included, otherwise only
        /// single-instance ones.
        /// </summary>
        private bool CheckToAddMultiInstance(FieldDescriptor fd)
        {
            if (bIncludeMultiInstance) return true;
            else return !fd.MultiInstance;
        }

        /// <summary>
        /// Turning the timer off and on restarts its interval, so each keystroke postpones
        /// filtering and it runs once after typing pauses.
        /// </summary>
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            if (bInitializingSkipEvents) return;

            timerFilter.Enabled = false;
            timerFilter.Enabled = true;
        }

        /// <summary>
        /// Disables the timer first so one pause causes one filtering pass.
        /// </summary>
        private void timerFilter_Tick(object sender, EventArgs e)
        {
            timerFilter.Enabled = false;
            FilterAndShow();
        }

        /// <summary>
        /// Rebuilds the visible rows from lstAllFields using the filter text, resets sorting, and
        /// updates the totals, columns and selection-dependent controls.
        /// </summary>
        private void FilterAndShow()
        {
            try
            {
                string sKeyWords = txtFilter.Text;
                Utils.HighlightNonemptyTextBox(txtFilter);
                KeywordMatcher keywordMatcher = new KeywordMatcher(sKeyWords);

                lstFilteredFields = new List<RecField>();
                foreach (RecField recField in lstAllFields)
                {
                    bool bInclude = true;
                    // An empty filter keeps every row.
                    if (sKeyWords.Length > 0)
                    {
                        // A row is kept when any of its five displayed columns matches the
                        // keywords.
                        if (keywordMatcher.Matches(recField.sType) ||
                            keywordMatcher.Matches(recField.sFieldID) ||
                            keywordMatcher.Matches(recField.sFormat) ||
                            keywordMatcher.Matches(recField.sFieldDescr) ||
                            keywordMatcher.Matches(recField.sMulti))
                        {
                            // match
                        }
                        else
                        {
                            bInclude = false;
                        }
                    }

                    if (bInclude)
                    {
                        lstFilteredFields.Add(recField);
                    }
                }

                // A new filter drops any header sort and returns to the default order.
                sort_column = -1;
                sort_asc = true;
                DoSorting();

                // The "#,0" format groups thousands, e.g. "1,234 of 12,345 fields:".
                lblTotals.Text = lstFilteredFields.Count.ToString("#,0")
                + " of " + lstAllFields.Count.ToString("#,0") + " fields:";

                ResizeListViewColumns();

                // Called directly so the OK button and value box match the selection state of the
                // rebuilt list.
                lvFields_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                Utils.MsgBox_ErrorOK("Error: " + ex.Message);
            }
        }

        private void lvFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is enabled only while a row is selected.
            btnOK.Enabled = (lvFields.SelectedIndices.Count > 0);

            if (LOAN != null)
            {
                try
                {
                    // The value is shown only for exactly one selected row; a failing field lookup
                    // writes its message into the value box.
                    if (lvFields.SelectedIndices.Count == 1)
                    {
                        int index = lvFields.SelectedIndices[0];
                        RecField recField = lstFilteredFields[index];
                        txtValue.Text = LOAN.Fields[recField.sFieldID].FormattedValue;
                        lblValue.Visible = true;
                        txtValue.Visible = true;
                    }
                    else
                    {
                        lblValue.Visible = false;
                        txtValue.Visible = false;
                    }
                }
                catch (Exception ex)
                {
                    txtValue.Text = "Error: " + ex.Message;
                }
            }
        }

        /// <summary>
        /// A double-click accepts the selection the same way as OK.
        /// </summary>
        private void lvFields_DoubleClick(object sender, EventArgs e)
        {
            btnOK_Click(null, null);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult.Cancel and is the form's CancelButton, so Esc
            // closes the dialog as well.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// With no selection nothing happens and the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvFields.SelectedIndices.Count > 0)
                {
                    int index = lvFields.SelectedIndices[0];
                    RecField recField = lstFilteredFields[index];
                    SELECTED_FIELD_ID = recField.sFieldID;
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                Utils.MsgBox_ErrorOK("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds each row only when the list view asks for it; an index outside lstFilteredFields
        /// leaves e.Item unset. The item's Name is its index string, which Load uses as the lookup
        /// key, and Tag holds the record.
        /// </summary>
        private void lvFields_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (lstFilteredFields != null && e.ItemIndex >= 0 && e.ItemIndex < lstFilteredFields.Count)
            {
                RecField recField = lstFilteredFields[e.ItemIndex];
                ListViewItem lvi = new ListViewItem(new string[] { recField.sType, recField.sFieldID, recField.sFormat, recField.sFieldDescr, recField.sMulti });
                lvi.Name = e.ItemIndex.ToString();
                lvi.Tag = recField;
                Utils.ListViewAltColor(lvi, e.ItemIndex);
                e.Item = lvi;
            }
        }

        /// <summary>
        /// Down arrow in the filter box selects the first row and moves focus into the list.
        /// </summary>
        private void txtFilter_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                if (lvFields.Items.Count > 0)
                {
                    lvFields.Items[0].Selected = true;
                    lvFields.Items[0].EnsureVisible();
                    lvFields.Focus();
                }
            }
        }

        /// <summary>
        /// Enter in the list accepts the selection like OK.
        /// </summary>
        private void lvFields_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOK_Click(this, null);
            }
        }

        /// <summary>
        /// Clicking the sorted column again flips the direction; another column starts ascending.
        /// </summary>
        private void lvFields_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (sort_column == e.Column)
            {
                sort_asc = !sort_asc;
            }
            else
            {
                sort_column = e.Column;
                sort_asc = true;
            }

            DoSorting();
        }

        /// <summary>
        /// Both switches fall back to the default type-then-ID order for sort_column -1, regardless
        /// of direction.
        /// </summary>
        private void DoSorting()
        {
            if (sort_asc)
            {
                switch (sort_column)
                {
                    case 0: lstFilteredFields.Sort(RecField.SortByFieldType); break;
                    case 1: lstFilteredFields.Sort(RecField.SortByFieldID); break;
                    case 2: lstFilteredFields.Sort(RecField.SortByFormat); break;
                    case 3: lstFilteredFields.Sort(RecField.SortByDescr); break;
                    case 4: lstFilteredFields.Sort(RecField.SortByMulti); break;
                    default: lstFilteredFields.Sort(RecField.SortByFieldTypeThenFieldID); break;
                }
            }
            else
            {
                switch (sort_column)
                {
                    case 0: lstFilteredFields.Sort(RecField.SortByFieldType_Desc); break;
                    case 1: lstFilteredFields.Sort(RecField.SortByFieldID_Desc); break;
                    case 2: lstFilteredFields.Sort(RecField.SortByFormat_Desc); break;
                    case 3: lstFilteredFields.Sort(RecField.SortByDescr_Desc); break;
                    case 4: lstFilteredFields.Sort(RecField.SortByMulti_Desc); break;
                    default: lstFilteredFields.Sort(RecField.SortByFieldTypeThenFieldID); break;
                }
            }

            // The size is set again and the view refreshed so rows are requested anew in the new
            // order.
            lvFields.VirtualListSize = lstFilteredFields.Count;
            lvFields.Refresh();
        }
        #endregion // Control Events
    }
}
