/*
 * A WinForms user control that lists every Encompass loan folder with a checkbox and, optionally,
 * a loan count, and keeps track of which folder names are checked. Callers call SetData with a
 * session and the initially selected names. Checking and unchecking then edit that same list in
 * place, and GetSelectedLoanFolders returns it. RecOneFolder.EnumerateAllFolders builds the folder
 * records once into a static cache shared by all instances. When counts are wanted, it counts
 * loans per folder from a single loan query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.Collections;
using EllieMae.Encompass.Query;

namespace BelroRen.LoanFolders
{
	public class CtrlLoanFolders : UserControl
	{
		private System.Windows.Forms.ListView lvFolders;
		private System.Windows.Forms.ColumnHeader colFolderName;
		private System.Windows.Forms.ColumnHeader colFolderLoans;

        /// <summary>
        /// Set this before the control loads and before the first SetData anywhere in the process.
        /// Load drops the Loans column when it is false. The shared cache only gets counts if it is
        /// true on the first SetData call; otherwise every folder keeps a count of 0.
        /// </summary>
        public bool ShowLoanFolderCounts { get; set; } // folder count may be slow at first

        private Session       SESSION = null;
		private List<string>  lstSelectedFolders = null;
		/// <summary>
		/// True while SetData sets Checked on new rows. This stops ItemChecked from re-adding every
		/// preselected name and re-sorting the list.
		/// </summary>
		private bool          bInitializingSkipEvents = false;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Filled on the first SetData and never rebuilt by this class, so folders added later do
		/// not appear.
		/// </summary>
		private static List<RecOneFolder> lstAllFolders = null;

		public CtrlLoanFolders()
		{
            this.ShowLoanFolderCounts = true;
			InitializeComponent();
		}

		private void CtrlLoanFolders_Load(object sender, EventArgs e)
		{
			lvFolders.Dock = DockStyle.Fill;

            if (!this.ShowLoanFolderCounts) {
                // Each row still carries a count subitem, but no column displays it.
                lvFolders.Columns.Remove(colFolderLoans);
            }

            this.ResizeListViewColumns_Folders();
        }
        private void lvFolders_Resize(object sender, EventArgs e)
        {
            this.ResizeListViewColumns_Folders();
        }
        private void ResizeListViewColumns_Folders()
        {
            using (new ListViewUpdate(this.lvFolders)) {
                Utils.ListViewFitColumn(colFolderName);
            }
        }

        #region PublicFunctions

        // ------------------------------------------------------------------
        /// <summary>
        /// Pass in the list of folder names that should be initially checked.
        /// Return the list of folder names that are checked.
        /// </summary>
        public void SetData(Session session, List<string> lstSelectedFolders)
		{
			this.SESSION = session;
			// The reference is kept, not copied, so the caller's list changes as boxes are
			// toggled. It must not be null, because IsFolderSelected iterates it.
			this.lstSelectedFolders = lstSelectedFolders;

            if (lstAllFolders == null) {
                 lstAllFolders = RecOneFolder.EnumerateAllFolders(this.SESSION, this.ShowLoanFolderCounts);
            }

            using (new ListViewUpdate(lvFolders))
			{
				bInitializingSkipEvents = true;

				lvFolders.Items.Clear();
                foreach (RecOneFolder recFolder in lstAllFolders)
                {
                    // The count is formatted with group separators, so 1234 shows as "1,234".
                    ListViewItem lvi = new ListViewItem(new string[] { recFolder.sDisplay, recFolder.nLoans.ToString("#,0") });
					// Before the Add, Items.Count equals this row's index, so Name and the
					// alternating colour use indexes 0, 1, 2 and so on.
					lvi.Name = lvFolders.Items.Count.ToString();
					lvi.Tag  = recFolder;
					// The match is on the folder's internal Name, not its display text.
					lvi.Checked = IsFolderSelected(recFolder.sName);
					Utils.ListViewAltColor(lvi, lvFolders.Items.Count);
					lvFolders.Items.Add(lvi);
				}

				bInitializingSkipEvents = false;
			}

            this.ResizeListViewColumns_Folders();
        }
        // ------------------------------------------------------------------
        public List<string> GetSelectedLoanFolders()
		{
			return this.lstSelectedFolders;
		}
		// ------------------------------------------------------------------
		private bool IsFolderSelected(string sFolderName)
		{
			foreach (string sOne in this.lstSelectedFolders)
			{
				if (sOne.Equals(sFolderName, StringComparison.OrdinalIgnoreCase))
					return true;
			}

			return false;
		}
        // ------------------------------------------------------------------
		private void lvFolders_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// This ignores the check events raised while SetData is populating rows.
			if (bInitializingSkipEvents) return;

			try
			{
				ListViewItem li = e.Item;
                RecOneFolder recFolder = (RecOneFolder)li.Tag;
				if (li.Checked)
				{
					AddToSelectedList(recFolder.sName);
				}
				else
				{
					RemFromSelectedList(recFolder.sName);
				}
			}
			catch (Exception ex)
			{
				// Errors become a message box instead of escaping the event handler.
				Utils.MsgBox_ErrorOK("Error: " + ex.Message);
			}
		}
        // ------------------------------------------------------------------
		private void AddToSelectedList(string sFolderName)
		{
			// Names are treated as duplicates case-insensitively. The list is re-sorted after each
			// add.
			foreach (string sOne in this.lstSelectedFolders)
			{
				if (sOne.Equals(sFolderName, StringComparison.OrdinalIgnoreCase)) 
					return;
			}

			this.lstSelectedFolders.Add(sFolderName);
			this.lstSelectedFolders.Sort();
		}
        // ------------------------------------------------------------------
		private void RemFromSelectedList(string sFolderName)
		{
			// Indexes are gathered from the end backwards, so removing them in that order never
			// shifts one still to be removed. For example, matches at 4 and 1 are removed at 4,
			// then at 1.
			List<int> iRemove = new List<int>();

			for (int i = this.lstSelectedFolders.Count - 1; i >= 0; i--)
			{
				string sOne = this.lstSelectedFolders[i];
				if (sOne.Equals(sFolderName, StringComparison.OrdinalIgnoreCase)) 
				{
					iRemove.Add(i);
				}
			}

			foreach (int i in iRemove)
			{
				this.lstSelectedFolders.RemoveAt(i);
			}
		}
        // ------------------------------------------------------------------
		private void lvFolders_DoubleClick(object sender, EventArgs e)
		{
		}

        #endregion PublicFunctions

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the list view with checkboxes and two columns, and attaches the ItemChecked,
		/// DoubleClick, Resize and Load handlers that the rest of the control relies on.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvFolders = new System.Windows.Forms.ListView();
			this.colFolderName = new System.Windows.Forms.ColumnHeader();
			this.colFolderLoans = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvFolders
			// 
			this.lvFolders.CheckBoxes = true;
			this.lvFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colFolderName,
				this.colFolderLoans});
			this.lvFolders.FullRowSelect = true;
			this.lvFolders.GridLines = true;
			this.lvFolders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvFolders.HideSelection = false;
			this.lvFolders.Location = new System.Drawing.Point(3, 3);
			this.lvFolders.MultiSelect = false;
			this.lvFolders.Name = "lvFolders";
			this.lvFolders.Size = new System.Drawing.Size(322, 140);
			this.lvFolders.TabIndex = 35;
			this.lvFolders.UseCompatibleStateImageBehavior = false;
			this.lvFolders.View = System.Windows.Forms.View.Details;
			this.lvFolders.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvFolders_ItemChecked);
			this.lvFolders.DoubleClick += new System.EventHandler(this.lvFolders_DoubleClick);
			this.lvFolders.Resize += new System.EventHandler(this.lvFolders_Resize);
			// 
			// colFolderName
			// 
			this.colFolderName.Text = "Folder";
			this.colFolderName.Width = 220;
			// 
			// colFolderLoans
			// 
			this.colFolderLoans.Text = "Loans";
			this.colFolderLoans.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colFolderLoans.Width = 70;
			// 
			// CtrlLoanFolders
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lvFolders);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "CtrlLoanFolders";
			this.Size = new System.Drawing.Size(346, 162);
			this.Load += new System.EventHandler(this.CtrlLoanFolders_Load);
			this.ResumeLayout(false);
		}

	} // end class CtrlLoanFolders

    // ----------------------------------------------------------------------

    public class RecOneFolder
    {
        /// <summary>
        /// lf is the folder object. sName is used for selection matching, and sDisplay is used for
        /// the row text and the sort. nLoans stays 0 when the folder was not counted or its count
        /// was not found.
        /// </summary>
        public LoanFolder    lf = null;
        public string        sName = "";
        public string        sDisplay = "";
        public int           nLoans = 0;
        // ------------------------------------------------------------------
        public static int SortByDisplayName(RecOneFolder x, RecOneFolder y)
        {
            // A null on either side compares as equal. Otherwise display names compare with
            // string.CompareTo, which is culture-sensitive.
            if (x == null || y == null) return 0;
            return x.sDisplay.CompareTo(y.sDisplay);
        }
        // ------------------------------------------------------------------
        #region loan folders
        // UGPRO-314 -- optimize loan folder counts
        public static List<RecOneFolder> EnumerateAllFolders(Session session, bool bShowCounts)
        {
            // Maps each upper-cased, trimmed folder name taken from loan identities to its number
            // of loans.
            Dictionary<string, RecFolderCount> hashFolderCounts = new Dictionary<string, RecFolderCount>();

            DateTime dtStart = DateTime.Now;
            if (bShowCounts)
            {
                try
                {
                    StringFieldCriterion cri = new StringFieldCriterion("Loan.DateCreated", null, StringFieldMatchType.Exact, false);
                    // One query returns loan identities for all matched loans, and each identity
                    // is tallied under its LoanFolder.
                    LoanIdentityList lids = session.Loans.Query(cri);

                    foreach (LoanIdentity lid in lids)
                    {
                        string sFName = lid.LoanFolder.ToUpper().Trim();

                        if (hashFolderCounts.ContainsKey(sFName)) {
                            RecFolderCount rfc = hashFolderCounts[sFName];
                            rfc.N = rfc.N + 1;
                        }
                        else {
                            RecFolderCount rfc = new RecFolderCount();
                            rfc.N = 1;
                            hashFolderCounts.Add(sFName, rfc);
                        }
                    }
                }
                catch { }
            }

            dtStart = DateTime.Now;
            List<RecOneFolder> lstFolders = new List<RecOneFolder>();

            List<RecOneFolder> lRet = new List<RecOneFolder>();
            EllieMae.Encompass.BusinessObjects.Loans.LoanFolders folders = session.Loans.Folders;
            foreach (LoanFolder folder in folders)
            {
                RecOneFolder lfe = new RecOneFolder();
                lfe.lf = folder;
                lfe.sDisplay = folder.DisplayName;
                lfe.sName = folder.Name;

                string sUpName = lfe.sName.ToUpper().Trim();
                // The count is looked up by folder name first, then by display name. Either way
                // the match is case-insensitive and ignores surrounding spaces.
                if (hashFolderCounts.ContainsKey(sUpName)) {
                    RecFolderCount rfc = hashFolderCounts[sUpName];
                    lfe.nLoans = rfc.N;
                } else {
                    sUpName = lfe.sDisplay.ToUpper().Trim();
                    if (hashFolderCounts.ContainsKey(sUpName)) {
                        RecFolderCount rfc = hashFolderCounts[sUpName];
                        lfe.nLoans = rfc.N;
                    }
                }

                lRet.Add(lfe);
            }
            lRet.Sort(SortByDisplayName);

            return lRet;
        }
        /// <summary>
        /// A reference type, so the dictionary entry can be incremented in place without being
        /// stored again.
        /// </summary>
        private class RecFolderCount
        {
            public int    N = 0;
        }
        // ----------------------------
        private static void ShowTime(DateTime dtStart, string sMsg)
        {
            TimeSpan ts = DateTime.Now - dtStart;
            Utils.MsgBox_InfoOK(sMsg + " " + ts.TotalSeconds.ToString("#,0.0") + " sec");
        }

        #endregion
    }
} // end namespace
