/*
 * Shows loans whose export ended in error and lets the user pick one to open. On Load,
 * QueryAndShowLoansThrowOnError fetches them through RecOneLoanSummary.GetLoans with the
 * ErrorsOnly query and adds one row per loan, with the row's Tag holding its record; any failure
 * is shown in a message box. Clicking Open with a row selected stores that record in SELECTED_LOAN
 * and closes with OK, which the caller reads after ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EllieMae.Encompass.Client;
using BelroRen;
using BelroRen.Encompass;

namespace DalraLor
{
    public partial class FrmBatchErrorReport : Form
    {
        private Session SESSION = null;
        private RecSETTINGS SETTINGS = null;
        private List<RecOneLoanSummary> lstLoans = null;
        /// <summary>
        /// Set only by the Open button; meaningful once the dialog returns OK.
        /// </summary>
        public RecOneLoanSummary SELECTED_LOAN = null;

        // --------------------------------------------------

        public FrmBatchErrorReport()
        {
            // designer
            InitializeComponent();
        }

        /// <summary>
        /// Session and settings feed the loan query on Load; the parameterless designer constructor
        /// leaves them null.
        /// </summary>
        public FrmBatchErrorReport(
            Session session,
            RecSETTINGS settings)
        {
            this.SESSION = session;
            this.SETTINGS = settings;

            InitializeComponent();
        }

        // --------------------------------------------------

        private void FrmBatchErrorReport_Load(object sender, EventArgs e)
        {
            try
            {
                QueryAndShowLoansThrowOnError();
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        private void lvLoans_Resize(object sender, EventArgs e)
        {
            ResizeListViewColumns();
        }

        private void ResizeListViewColumns()
        {
            using (ListViewUpdate LVU = new ListViewUpdate(lvLoans))
            {
                Utils.ListViewFitLastColumn(lvLoans);
            }
        }

        private void QueryAndShowLoansThrowOnError()
        {
            lstLoans = RecOneLoanSummary.GetLoans(SESSION, SETTINGS, RecOneLoanSummary.QueryType.ErrorsOnly);

            using (ListViewUpdate LVU = new ListViewUpdate(lvLoans))
            {
                lvLoans.Items.Clear();

                foreach (RecOneLoanSummary R in lstLoans)
                {
                    ListViewItem lvi = new ListViewItem(new string[] {
                                        R.LoanFolder,
                                        R.LoanNumber,
                                        R.LastName,    
                                        UtilsE.DateStr(R.FundedDate, "MM/dd/yyyy"),
                                        UtilsE.DateStr(R.ExportTime, "MM/dd/yyyy"),
                                        R.ExportError });

                    // Name is the row's position, taken before the add, so the first row is "0".
                    lvi.Name = lvLoans.Items.Count.ToString();
                    lvi.Tag = R;

                    // The count before the add is this row's zero-based index, passed as the
                    // alternating-colour position.
                    Utils.ListViewAltColor(lvi, lvLoans.Items.Count);
                    lvLoans.Items.Add(lvi);
                }
            }

            ResizeListViewColumns();
            EnableDisableSelectButton();
        }

        private void lvLoans_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableDisableSelectButton();
        }

        private void EnableDisableSelectButton()
        {
            btnOpenLoan.Enabled = (lvLoans.SelectedItems.Count > 0);
        }

        private void btnOpenLoan_Click(object sender, EventArgs e)
        {
            if (lvLoans.SelectedItems.Count > 0)
            {
                // Only the first selected row is used.
                SELECTED_LOAN = (RecOneLoanSummary)lvLoans.SelectedItems[0].Tag;

                // The designer gives this button DialogResult Cancel, which WinForms applies
                // before this handler runs; with a selection it is overridden here to OK,
                // otherwise the dialog closes as Cancel.
                DialogResult = DialogResult.OK;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
